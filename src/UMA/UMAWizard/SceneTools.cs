/*
 * Builds a minimal preview scene in code: a 20x20 white floor with a collider and a soft-shadow
 * directional light, both placed under one "Basic Scene" root. It can also aim the main camera at
 * the origin and draw solid-colour GUI boxes. CreateBasicScene looks up the previous root by name
 * and destroys it, so calling it again replaces the scene instead of stacking copies.
 * DrawGUIRectangle reuses one static texture across every call.
 */
using UnityEngine;
using System;
using UMA.UMAWizard.Races;

namespace UMA.UMAWizard
{
	public class SceneTools
	{
		public SceneTools()
		{
		}
		
		// Camera settings control shown when going to play mode
		public static void AdjustMainCamera()
		{	
			// Needs a camera tagged MainCamera. The camera sits at z=10, one unit up, and is
			// turned 180 degrees about Y so that it faces back toward the origin.
			Camera main = Camera.main;
			main.transform.rotation = Quaternion.Euler(0,180,0);
			main.transform.position = new Vector3(0,1f,10f);
			main.fieldOfView = 30;
		}
		
		public static void CreateBasicScene()
		{
			// Remove previous scene version, if any
			GameObject sceneObj = GameObject.Find("Basic Scene");
			if (sceneObj != null) {
				UnityEngine.Object.Destroy(sceneObj);
			}
			// Create a basic scene
			GameObject floorObj = new GameObject("Floor");
			MeshFilter meshFilter = (MeshFilter)floorObj.AddComponent(typeof(MeshFilter));
			// The arguments are half-extents, so 10 by 10 gives a floor spanning -10 to 10 on both
			// X and Z.
			Mesh mesh = CreateRectangle(10.0f,10.0f);
			meshFilter.sharedMesh = mesh;
			mesh.RecalculateBounds();
			var renderer = floorObj.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			Material newMaterial = new Material(Shader.Find("Diffuse"));
			Texture2D texture = new Texture2D(1,1);
			texture.SetPixel(0,0,Color.white);
			texture.Apply();
			newMaterial.mainTexture = texture;
			newMaterial.color = Color.white;
			renderer.sharedMaterial = newMaterial;
			floorObj.AddComponent<BoxCollider>();
			
			GameObject sunObj = new GameObject("Sun");
			sunObj.transform.position = new Vector3(0,10.0f,0);
			sunObj.transform.rotation = Quaternion.Euler(50,150,0);
			var light = sunObj.AddComponent<Light>();
			light.type = LightType.Directional;
			light.intensity = 0.5f;
			light.shadows = LightShadows.Soft;
			light.color = Color.white;
			
			GameObject wordObj = new GameObject("Basic Scene");
			wordObj.transform.position = Vector3.zero;
			wordObj.transform.rotation = Quaternion.identity;
			floorObj.transform.parent = wordObj.transform;
			sunObj.transform.parent = wordObj.transform;
		}
		
		/// <summary>
		/// The vertices span -w..w on X and -h..h on Z at height 0. The triangles 0,3,2 and 0,2,1
		/// wind clockwise seen from above, so the plane faces +Y. The UVs give u along Z and v
		/// along X.
		/// </summary>
		public static Mesh CreateRectangle(float w,float h)
		{
			float y = 0;
			Mesh m = new Mesh();
			m.name = "ScriptedPlane";
			m.vertices = new Vector3[] {
				new Vector3(-w, y, -h),
				new Vector3(w, y, -h),
				new Vector3(w, y, h),
				new Vector3(-w, y, h)
			};
			m.uv = new Vector2[] {
				new Vector2 (0, 0),
				new Vector2 (0, 1),
				new Vector2(1, 1),
				new Vector2 (1, 0)
			};
			m.triangles = new int[] { 0, 3, 2, 0, 2, 1};
			m.RecalculateNormals();
			
			return m;
		}
		
		/// <summary>
		/// Shared by all DrawGUIRectangle calls and created lazily on the first one.
		/// </summary>
		static Texture2D tex;

		/// <summary>
		/// Must be called during OnGUI, as it draws with GUI.Box.
		/// </summary>
		public static void DrawGUIRectangle(Rect position,Color color)
		{
			// One texture, made on the first call, is coloured on every call and assigned to the
			// shared box skin, so later boxes draw with this colour.
			if(tex == null)
			{
				tex = new Texture2D(1,1);
			}
			tex.SetPixel(0,0,color);
			tex.Apply();
			GUI.skin.box.normal.background = tex;
			GUI.Box(position, GUIContent.none);
		}
	}
}
