using UnityEngine;

public class PlantMenu : MonoBehaviour {

	public PotScript PotInfo { get { return null; } }
	public PlaceHolder PlaceInfo { get { return null; } }
	public void InitPotMenu (PotScript pot) {}
	public void InitWeedMenu (PotScript pot) {}
	public void Hide () {}
}
