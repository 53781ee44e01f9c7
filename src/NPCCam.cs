/*
 * Turns this camera on and mounts it on the first transform named Head under the given object, at
 * the set local offset and rotation.
 */
using UnityEngine;
using System.Linq;

public class NPCCam : MonoBehaviour {

	public Vector3 position;
	public Vector3 rotation;
	public Transform go;

	public void AttachTo(GameObject go)
	{
		camera.enabled = true;
		gameObject.transform.parent = go.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "Head").transform;
		gameObject.transform.localPosition = position;
		gameObject.transform.localRotation = Quaternion.Euler(rotation); 
	}
}
