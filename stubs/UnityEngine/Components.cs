// Stand-in for Unity's built-in components and assets: Camera (a pinhole camera), colliders and
// physics (boxes, spheres, capsules; triggers, collisions, raycasts), Rigidbody, CharacterController,
// Animator (parameters, clips, OnAnimatorMove and OnAnimatorIK each frame), renderers, materials,
// textures, meshes and lights. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component
	{
		public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
		public Camera camera => go.GetComponent<Camera>();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main =>
			GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		float Focal => Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		/// <summary>
		/// The ray starts at the camera's position, unlike Unity, whose ray starts on the near clip
		/// plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			var dir = new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.rotation * dir);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (Mathf.Abs(local.z) < 1e-5f) local.z = 1e-5f;
			return new Vector3(Screen.width / 2f + local.x / local.z * Focal, Screen.height / 2f + local.y / local.z * Focal, local.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center = Vector3.zero;
		/// <summary>
		/// Every shape is tested as an axis-aligned box: extents are scaled but never rotated, and
		/// spheres and capsules count as their boxes, unlike Unity's exact shapes.
		/// </summary>
		internal virtual Vector3 Extents => Vector3.one * 0.5f;
		/// <summary>The world box around the shape.</summary>
		internal (Vector3 min, Vector3 max) Bounds()
		{
			var s = transform.lossyScale;
			var e = Vector3.Scale(Extents, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			var c = transform.TransformPoint(center);
			return (c - e, c + e);
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents => size / 2;
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents => Vector3.one * radius;
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Vector3 Extents
		{
			get
			{
				var e = Vector3.one * radius;
				e[direction] = Mathf.Max(radius, height / 2);
				return e;
			}
		}
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>A capsule moved by Move; it stands on the ground plane y = 0.</summary>
	public class CharacterController : CapsuleCollider
	{
		/// <summary>
		/// Only the plane y = 0 stops the motion, so only Below is reported, while Unity's
		/// controller is stopped by the scene's colliders.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			var p = transform.position + motion;
			var flags = CollisionFlags.None;
			if (p.y < 0) { p.y = 0; flags = CollisionFlags.Below; }
			transform.position = p;
			return flags;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>Moves its transform by its velocity; no forces.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Only velocity moves the body here, while Unity also applies Physics.gravity and keeps
		/// the constrained axes still.
		/// </summary>
		internal override void EngineStep()
		{
			if (!isKinematic) transform.position += velocity * Time.deltaTime;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Live() => Engine.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

		/// <summary>Each frame: OnTriggerEnter on both objects when a collider comes into a trigger,
		/// OnCollisionEnter on both when two solid ones come to touch.</summary>
		internal static void Step()
		{
			// Only enter messages are sent, never Stay or Exit, and no Rigidbody is needed,
			// whereas Unity needs one (or a CharacterController) on one side and pushes solid
			// colliders apart.
			var live = Live();
			var bounds = live.Select(c => c.Bounds()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (!Overlap(bounds[i], bounds[j]) || a.transform.root == b.transform.root
						&& a.gameObject.GetComponentInParent<Rigidbody>() == b.gameObject.GetComponentInParent<Rigidbody>()) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						Send(a, "OnCollisionEnter", new Collision { collider = b });
						Send(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider c, string message, object arg)
		{
			if (!c) return;
			var go = c.gameObject;
			// Only active and enabled scripts get the message, unlike Unity, which sends collision
			// and trigger messages to disabled scripts too.
			foreach (var m in go.GetComponents<MonoBehaviour>()) if (m.isActiveAndEnabled) Messages.Call(m, message, arg);
			var body = go.GetComponentInParent<Rigidbody>();
			if (body != null && body.gameObject != go)
				foreach (var m in body.gameObject.GetComponents<MonoBehaviour>()) if (m.isActiveAndEnabled) Messages.Call(m, message, arg);
		}

		/// <summary>The nearest collider on the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.PositiveInfinity;
			foreach (var c in Live())
			{
				var (min, max) = c.Bounds();
				// As near starts at 0, a ray that starts inside a collider hits it at distance 0,
				// while Unity's raycast misses colliders around its origin.
				float near = 0, far = float.PositiveInfinity;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Mathf.Abs(d) < 1e-8f) { miss = o < min[k] || o > max[k]; continue; }
					float t1 = (min[k] - o) / d, t2 = (max[k] - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
		/// <summary>
		/// material and sharedMaterial give the same object here, while Unity's material getter
		/// first gives the renderer its own copy.
		/// </summary>
		public Material material
		{
			get => materials.FirstOrDefault();
			set => materials = new[] { value };
		}
		public Material sharedMaterial { get => material; set => material = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}
	public class Texture : Object
	{
		public int width, height;
	}
	/// <summary>A texture's pixels, kept in memory.</summary>
	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = new Color32[width * height];
		}
		public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;
		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i]; }
		public Color32[] GetPixels32() => (Color32[])pixels.Clone();
		/// <summary>The pixels of a mip level: each the average of its square of the full texture.</summary>
		public Color32[] GetPixels32(int miplevel)
		{
			int s = 1 << miplevel, w = Math.Max(1, width >> miplevel), h = Math.Max(1, height >> miplevel);
			var mip = new Color32[w * h];
			for (int i = 0; i < mip.Length; i++)
			{
				var square = Enumerable.Range(0, s * s).Select(k => (x: i % w * s + k % s, y: i / w * s + k / s))
					.Where(p => p.x < width && p.y < height).Select(p => pixels[p.y * width + p.x]).ToList();
				byte Mean(Func<Color32, byte> channel) => (byte)(square.Sum(c => channel(c)) / square.Count);
				mip[i] = new Color32(Mean(c => c.r), Mean(c => c.g), Mean(c => c.b), Mean(c => c.a));
			}
			return mip;
		}
		public void SetPixels32(Color32[] colors) => pixels = (Color32[])colors.Clone();
		public void Apply() { }
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// The mesh property gives the shared mesh itself, unlike Unity, which first copies it for
		/// this filter.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1;
		public LightShadows shadows;
		public Color color = Color.white;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
	public class AnimationClipPair
	{
		public AnimationClip originalClip, overrideClip;
	}
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		RuntimeAnimatorController controller;
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => controller;
			set { controller = value; animationClips = value?.animationClips ?? new AnimationClip[0]; }
		}
		public AnimationClipPair[] clips => animationClips.Select(c => new AnimationClipPair { originalClip = c, overrideClip = c }).ToArray();
	}
	public struct AnimationInfo
	{
		public AnimationClip clip;
		public float weight;
	}
	public struct AnimatorStateInfo
	{
		public float length;
	}
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	/// <summary>Keeps its parameters and triggers; plays the controller's first clip; each frame calls
	/// OnAnimatorMove and OnAnimatorIK on the scripts beside it. No root motion: deltas are zero.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float posWeight, float rotWeight)> ik =
			new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion = true;
		public float speed = 1;

		public Vector3 deltaPosition => Vector3.zero;
		public Quaternion deltaRotation => Quaternion.identity;
		public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		/// <summary>Moves toward the value as Unity's damped form does: a step of deltaTime / dampTime.</summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
			SetFloat(name, dampTime <= deltaTime ? value : Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime));
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetLayerWeight(int layer, float weight) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) { var v = Ik(goal); v.posWeight = w; ik[goal] = v; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float w) { var v = Ik(goal); v.rotWeight = w; ik[goal] = v; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { var v = Ik(goal); v.pos = p; ik[goal] = v; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion q) { var v = Ik(goal); v.rot = q; ik[goal] = v; }
		(Vector3 pos, Quaternion rot, float posWeight, float rotWeight) Ik(AvatarIKGoal g) => ik.TryGetValue(g, out var v) ? v : (Vector3.zero, Quaternion.identity, 0, 0);

		AnimationClip Clip => runtimeAnimatorController?.animationClips.FirstOrDefault();
		public AnimationInfo[] GetCurrentAnimationClipState(int layer) =>
			Clip == null ? new AnimationInfo[0] : new[] { new AnimationInfo { clip = Clip, weight = 1 } };
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = Clip?.length ?? 1 };

		internal override void EngineStep()
		{
			foreach (var m in gameObject.GetComponents<MonoBehaviour>())
				if (m.isActiveAndEnabled)
				{
					Messages.Call(m, "OnAnimatorMove");
					// OnAnimatorIK runs every frame for layer 0, while Unity calls it only for
					// layers whose IK Pass is on.
					Messages.Call(m, "OnAnimatorIK", 0);
				}
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
