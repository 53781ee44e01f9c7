/*
 * Each time it is enabled, this puts the one wallpaper material into every material slot of the
 * listed renderers.
 */
using UnityEngine;

public class ChangeWallpaper : MonoBehaviour {
	public Material mat;
	public MeshRenderer[] mr;
	
	// Use this for initialization
	void OnEnable () {
		foreach (MeshRenderer lMeshRenderer in mr) {
			Material[] _materials = lMeshRenderer.materials;
			for(int i=0; i<_materials.GetLength(0); i++ ) {
				_materials[i] = mat;
			}
		
	        // The materials array is a copy, so the edited array must be assigned back to take
	        // effect.
	        lMeshRenderer.materials = _materials;
		}
	}
}
