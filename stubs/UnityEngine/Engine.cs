// The engine stand-in's runtime: scenes built by the host, the lifecycle of components, the frames
// (Start, physics, Update, invokes, coroutines, the engine's own components, LateUpdate, OnGUI),
// destruction and level loads. The host (play/) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static string pendingLevel;
		static bool building;

		/// <summary>The game time of one frame.</summary>
		public const float Step = 0.05f;
		public static string LoadedLevel { get; private set; }
		/// <summary>Exceptions the scripts threw; Unity logs them and goes on with the frame.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Raised each frame after the scripts' Update, for the engine's own static services.</summary>
		public static event Action Tick;
		/// <summary>Raised when the game starts anew, for the plug-ins' static state.</summary>
		internal static event Action Restarted;

		internal class Invocation
		{
			public MonoBehaviour owner; public string method; public float at, repeat;
			public Invocation(MonoBehaviour owner, string method, float at, float repeat)
			{ this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		/// <summary>Makes a GameObject a prefab: kept outside the scene, found by no Find, reached by no message.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Ends the scene but for DontDestroyOnLoad objects and builds the named one.</summary>
		public static void LoadLevel(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			foreach (var go in objects.Where(g => g.InScene && g.transform.parent == null && !g.keep).ToList())
				DestroyNow(go);
			LoadedLevel = name;
			building = true;
			int first = components.Count;
			try { build(); }
			finally { building = false; }
			foreach (var c in components.Skip(first).ToList()) Wake(c);
		}
		internal static void RequestLevel(string name) => pendingLevel = name;

		/// <summary>A new start of the game: every object goes, DontDestroyOnLoad ones and prefabs too.</summary>
		public static void Reset()
		{
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			pendingLevel = null;
			Restarted?.Invoke();
		}

		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy);
			return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.go.InScene && c.go.activeInHierarchy).ToList();
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if (!building) Wake(c);
		}
		internal static void Register(Component c) => components.Add(c);

		/// <summary>Awake and OnEnable, once the component's object is active in the scene.</summary>
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed || !b.go.InScene || !b.go.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour) Call(b, "Awake");
			}
			Refresh(b);
		}

		/// <summary>OnEnable or OnDisable when the component's enabled state in the scene has changed.</summary>
		internal static void Refresh(Behaviour b)
		{
			if (building || !b.awoken || b.destroyed) return;
			bool on = b.isActiveAndEnabled;
			if (on == b.enabledCalled) return;
			b.enabledCalled = on;
			if (b is MonoBehaviour) Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (building || !go.InScene) return;
			foreach (var c in go.components.ToList())
			{
				if (nowActive) Wake(c);
				else if (c is Behaviour b)
				{
					Refresh(b);
					if (b is MonoBehaviour m) StopCoroutines(m, x => true);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void ScheduleDestroy(Object o, float t) => doomed.Add((o, Time.time + t));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components.Skip(1).Reverse().ToList()) DestroyNow(c);
				go.destroyed = go.transform.destroyed = true;
				go.transform.parentT?.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			if (o is Transform t) { DestroyNow(t.gameObject); return; }
			if (o is Component comp)
			{
				if (comp is Behaviour b && b.enabledCalled)
				{
					b.enabledCalled = false;
					if (b is MonoBehaviour) Call(b, "OnDisable");
				}
				if (comp is MonoBehaviour m)
				{
					if (m.awoken) Call(m, "OnDestroy");
					StopCoroutines(m, x => true);
					invokes.RemoveAll(i => i.owner == m);
				}
				comp.destroyed = true;
				comp.go.components.Remove(comp);
				components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Live() =>
			components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled && m.go.InScene).ToList();

		/// <summary>Runs one frame of game time.</summary>
		public static void Frame()
		{
			Time.Advance(Step);
			Input.NextFrame();
			foreach (var m in Live())
				if (!m.started && m.isActiveAndEnabled)
				{
					m.started = true;
					if (Messages.Invoke(m, "Start") is IEnumerator routine) StartCoroutine(m, routine, "Start");
				}
			Physics.Step();
			foreach (var m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "Update");
			foreach (var i in invokes.ToList())
			{
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
				else invokes.Remove(i);
			}
			foreach (var c in coroutines.ToList()) if (!c.done && c.wakeAt <= Time.time && (c.waitingFor == null || c.waitingFor.done)) Advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var c in components.ToList())
				if (!(c is MonoBehaviour) && !c.destroyed && c.go.InScene && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled))
					Guard(c.EngineStep);
			Guard(() => Tick?.Invoke());
			foreach (var m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once a frame here. Unity calls it at least twice a frame, once for each
			// GUI event, layout and repaint among them.
			foreach (var m in Live()) Call(m, "OnGUI");
			GUI.EndFrame();
			foreach (var d in doomed.ToList())
				if (d.at <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - Step / 2; t += Step) Frame();
		}

		public static void Pause(bool paused)
		{
			foreach (var m in Live()) Messages.Invoke(m, "OnApplicationPause", paused);
		}

		/// <summary>Quits as Unity does: OnApplicationQuit, the scene destroyed, the prefs saved.</summary>
		public static void Quit()
		{
			foreach (var m in Live()) Call(m, "OnApplicationQuit");
			foreach (var go in objects.Where(g => g.InScene && g.transform.parent == null).ToList()) DestroyNow(go);
			PlayerPrefs.Save();
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e); }
		}
		/// <summary>An exception a script threw: logged, and the frame goes on, as in Unity.</summary>
		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t) e = t.InnerException;
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}
		internal static void Call(Component c, string method) => Messages.Invoke(c, method);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = owner, method = method };
			c.routines.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && which(c))) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			c.waitingFor = null;
			while (!c.done)
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
				var top = c.routines.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!more)
				{
					c.routines.Pop();
					if (c.routines.Count == 0) c.done = true;
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds w: c.wakeAt = Time.time + w.seconds - Step / 2; return;
					case Coroutine other: c.waitingFor = other; c.wakeAt = 0; return;
					case IEnumerator nested: c.routines.Push(nested); continue;
					// Any other yielded value resumes on the next frame. Unity resumes
					// WaitForEndOfFrame later in the same frame, and WaitForFixedUpdate after the
					// next physics step.
					default: c.wakeAt = Time.time + Step / 2; return;
				}
			}
		}
	}

	/// <summary>Unity's messages: methods found by name, private ones too, with their arguments or none.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			found = new MethodInfo[0];
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).ToArray();
				if (found.Length > 0) break;
			}
			return cache[(type, name)] = found;
		}

		internal static bool Call(object target, string name, params object[] args)
		{
			if (Find(target.GetType(), name).Length == 0) return false;
			Invoke(target, name, args);
			return true;
		}

		/// <summary>Calls the method that takes these arguments, else the one that takes none; a missing
		/// argument is its type's default.</summary>
		internal static object Invoke(object target, string name, params object[] args)
		{
			var methods = Find(target.GetType(), name);
			if (methods.Length == 0) return null;
			var m = methods.FirstOrDefault(x => x.GetParameters().Length == args.Length)
				?? methods.FirstOrDefault(x => x.GetParameters().Length == 0) ?? methods[0];
			var ps = m.GetParameters();
			var call = ps.Select((p, i) => i < args.Length ? args[i] : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			try { return m.Invoke(target, call); }
			catch (TargetInvocationException e)
			{
				Engine.Report(e);
				return null;
			}
		}
	}

	/// <summary>Instantiate's copy, and the serialised defaults that the editor gives public fields.</summary>
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.Copy();
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			var root = CloneTree(src, map, made);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, from.GetType().Assembly == engine);
			if (parent != null) root.transform.SetParent(parent, false);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var c in made) Engine.Register(c);
			if (root.activeInHierarchy) Engine.ActivationChanged(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
		{
			var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			if (!src.activeSelf) dst.SetActive(false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = dst;
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				dst.components.Add(copy);
				made.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform)
			{
				var childCopy = CloneTree(child.gameObject, map, made);
				childCopy.transform.parentT = dst.transform;
				dst.transform.children.Add(childCopy.transform);
			}
			return dst;
		}

		static bool Serialized(FieldInfo f, bool all) =>
			!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
			&& (all || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType));

		static bool Serializable(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
			|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(IEnumerable).IsAssignableFrom(t);

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all, int depth = 0)
		{
			for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if (Serialized(f, all)) f.SetValue(to, Copy(f.GetValue(from), map, all, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, bool all, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return v;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map, all, depth), i);
					return array;
				case Delegate d:
					Delegate result = null;
					foreach (var part in d.GetInvocationList())
						result = Delegate.Combine(result, part.Target is Object target && map.TryGetValue(target, out var to)
							? Delegate.CreateDelegate(d.GetType(), to, part.Method) : part);
					return result;
				case IList list when v.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in list) copy.Add(Copy(item, map, all, depth));
					return copy;
			}
			var type = v.GetType();
			if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || depth >= 7
				|| type.GetConstructor(Type.EmptyTypes) == null) return v;
			var fresh = Activator.CreateInstance(type);
			CopyFields(v, fresh, map, all, depth + 1);
			return fresh;
		}

		/// <summary>Strings "", arrays and lists empty, [Serializable] classes new, as the editor gives them.</summary>
		internal static void ApplyDefaults(object o, int depth = 0)
		{
			var top = o.GetType();
			if (top.Assembly == engine || depth >= 7) return;
			for (var t = top; t != null && t.Assembly != engine; t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (!Serialized(f, false) || f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType) f.SetValue(o, Activator.CreateInstance(ft));
					else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						var fresh = Activator.CreateInstance(ft);
						ApplyDefaults(fresh, depth + 1);
						f.SetValue(o, fresh);
					}
				}
		}
	}
}
