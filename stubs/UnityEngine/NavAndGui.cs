// Stand-in for Unity's NavMeshAgent (walks straight to its destination) and its immediate-mode GUI
// (GUI, GUILayout): the labels drawn are kept for the host's `look`, and a button answers true in the
// frame after the host clicks its text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Walks its transform straight to its destination at its speed, whatever updatePosition
	/// says: there is no root motion here.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool updatePosition = true, updateRotation = true;
		Vector3 target;
		public bool hasPath { get; private set; }
		public Vector3 velocity { get; private set; }
		public Vector3 desiredVelocity => velocity;
		/// <summary>The agent's simulated position, which here is its transform's.</summary>
		public Vector3 nextPosition { set => transform.position = value; }
		public Vector3 destination
		{
			get => hasPath ? target : transform.position;
			set => SetDestination(value);
		}
		public bool SetDestination(Vector3 p)
		{
			target = p;
			hasPath = true;
			return true;
		}
		internal override void EngineStep()
		{
			if (!hasPath) { velocity = Vector3.zero; return; }
			var to = target - transform.position;
			to.y = 0;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= Mathf.Max(stoppingDistance, 0.01f))
			{
				hasPath = false;
				velocity = Vector3.zero;
				return;
			}
			velocity = to.normalized * speed;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
			transform.position += to.magnitude <= step ? to : to.normalized * step;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public static implicit operator GUIStyle(string name) => new GUIStyle();
	}
	public class GUISkin
	{
		public GUIStyle button = new GUIStyle(), box = new GUIStyle();
	}
	public class GUIContent
	{
		public string text = "";
		public static GUIContent none => new GUIContent();
	}
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		/// <summary>The labels drawn in the last frame's OnGUI, buttons in brackets.</summary>
		public static readonly List<string> Drawn = new List<string>();
		static readonly List<string> drawing = new List<string>();
		static string clicked, clicking;

		/// <summary>The host clicks a button by its text; it answers true in the next frame.</summary>
		public static void Click(string text) => clicked = text;
		internal static void BeginFrame()
		{
			drawing.Clear();
			clicking = clicked;
			clicked = null;
		}
		internal static void EndFrame()
		{
			Drawn.Clear();
			Drawn.AddRange(drawing);
		}
		internal static void Label(string text) => drawing.Add(text);
		internal static bool Button(string text)
		{
			drawing.Add("[" + text + "]");
			return text == clicking;
		}
		public static void Box(Rect position, GUIContent content) { if (content.text != "") drawing.Add(content.text); }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(text);
		public static void Box(Texture image, params GUILayoutOption[] options) { if (image) GUI.Label(image.name); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) =>
			GUI.Button(text) ? !value : value;
		public static float HorizontalSlider(float value, float min, float max, params GUILayoutOption[] options) => value;
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}
}

namespace UnityEngine.AI
{
	/// <summary>Only the namespace is used here: the scripts' NavMeshAgent is Unity's older one in UnityEngine.</summary>
	static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used here.</summary>
	static class Namespace { }
}
