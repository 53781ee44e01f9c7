// The scenes "Load" (the quality picker and the fade into the game) and "Promo1" (the sky and the blur),
// and the small helpers the scene builders share.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Helpers for building scene objects and prefabs in code.</summary>
	static class Kit
	{
		public static GameObject Go(string name, Transform parent = null, Vector3 pos = default)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = pos;
			return go;
		}
		public static T Add<T>(string name, Transform parent = null, Vector3 pos = default) where T : Component =>
			Go(name, parent, pos).AddComponent<T>();
		/// <summary>A GameObject kept outside the scene, as a prefab or an asset of data.</summary>
		public static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));
		/// <summary>A camera stop or spot looking at a point.</summary>
		public static Transform Spot(string name, Vector3 pos, Vector3 lookAt, Transform parent = null)
		{
			var t = Go(name, parent, pos).transform;
			t.rotation = Quaternion.LookRotation(lookAt - pos);
			return t;
		}
		public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = false)
		{
			var b = go.AddComponent<BoxCollider>();
			b.size = size; b.center = center; b.isTrigger = trigger;
			return b;
		}
		public static T Control<T>(string name, Transform parent) where T : dfControl => Add<T>(name, parent);
	}

	static void BuildLoad()
	{
		var root = Kit.Go("UI Root");
		root.AddComponent<dfGUIManager>();
		root.AddComponent<ReloadUI>();
		var load = Kit.Add<LoadManager>("LoadManager");
		var picker = Kit.Control<dfPanel>("QualitySelect", root.transform);
		picker.gameObject.SetActive(false);
		load.qualitySelect = picker.gameObject;
		Kit.Control<dfLabel>("Choose", picker.transform).Text = "Choose your graphics quality";
		foreach (var (name, quality) in new[] { ("SD", 0), ("HD", 2) })
		{
			var button = Kit.Control<dfButton>(name, picker.transform);
			button.Text = name;
			var q = button.gameObject.AddComponent<QualityButton>();
			q.quality = quality;
			q.load = load;
		}
		var fade = Kit.Control<dfSprite>("Fade", root.transform);
		fade.SpriteName = "black";
		fade.Opacity = 0;
		load.fadeIn = fade.gameObject.AddComponent<dfTweenFloat>();
		load.fadeIn.Target = fade;
		load.fadeIn.MemberName = "Opacity";
		load.fadeIn.EndValue = 1;
		load.fadeIn.TweenCompleted += _ => load.LoadNext();
	}

	static void BuildPromo()
	{
		var sky = Kit.Add<TOD_Sky>("Sky");
		sky.Cycle.Hour = 17.5f;
		sky.hoursPerSecond = 0.1f;
		var cam = Kit.Go("Main Camera", null, new Vector3(0, 2, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var dof = cam.AddComponent<DepthOfFieldScatter>();
		dof.maxBlurSize = 0;
		dof.enabled = false;
		cam.AddComponent<Promo1>().sky = sky;
	}
}
