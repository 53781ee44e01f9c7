/*
 * Once the sky's cycle hour passes 18.1, disables the sky, enables depth of field and ramps blur
 * size up to 4; S reloads the scene.
 */
using UnityEngine;

public class Promo1 : MonoBehaviour
{
	public TOD_Sky	sky;
	
	Transform			target;
	DepthOfFieldScatter	dof;
	
	bool blur = false;
	float amount = 0.0f;
	
	void Awake()
	{
		dof = GetComponent<DepthOfFieldScatter>();
	}
	
	void Update()
	{
		if (sky.Cycle.Hour > 18.1)
		{
			sky.enabled = false;
			blur = true;
			dof.SendMessage("EnableBitch");
		}
		
		if (blur && amount < 4.0f)
		{
			amount += Time.deltaTime * 10.0f;
			dof.maxBlurSize = amount;
		}
		
		if (Input.GetKeyDown("s")) Application.LoadLevel("Promo1");
	}
}
