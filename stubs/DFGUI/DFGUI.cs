// Stand-in for the DF-GUI library: controls (labels, buttons, sprites, panels) as components, clicks
// sent to the scripts on a control's object and to its Click event, float and Vector3 tweens, and
// the manager through which the host clicks a control and reads what is seen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);
public delegate void TweenNotification(dfTweenPlayableBase sender);

public class dfMouseEventArgs : EventArgs
{
	public dfControl Source { get; }
	public dfMouseEventArgs(dfControl source) { Source = source; }
}

/// <summary>A control is seen while its object is active, it is enabled and visible, not faded out,
/// and so is the control it sits in.</summary>
public class dfControl : MonoBehaviour
{
	bool isVisible = true;
	public float Opacity = 1;
	public Color32 Color = UnityEngine.Color.white;
	public int ZOrder;
	public bool IsEnabled = true, IsInteractive = true;
	public event MouseEventHandler Click;

	public bool IsVisible
	{
		get => isVisible && isActiveAndEnabled && Opacity > 0 && (transform.parent?.GetComponentInParent<dfControl>()?.IsVisible ?? true);
		set => isVisible = value;
	}
	public void Show() => IsVisible = true;
	public void Hide() => IsVisible = false;

	/// <summary>What a player sees of it, for dfGUIManager.Look.</summary>
	internal virtual string Seen() => "";

	/// <summary>A click: OnMouseDown and OnClick on the scripts of its object, then its Click event.</summary>
	internal void DoClick()
	{
		var args = new dfMouseEventArgs(this);
		foreach (var message in new[] { "OnMouseDown", "OnClick" })
			foreach (var c in GetComponents<MonoBehaviour>()) Messages.Call(c, message, this, args);
		Engine.Guard(() => Click?.Invoke(this, args));
	}
}

public class dfLabel : dfControl
{
	public string Text = "";
	internal override string Seen() => Text;
}

public class dfButton : dfControl
{
	public enum ButtonState { Default, Disabled }
	public string Text = "", BackgroundSprite = "";
	public ButtonState State;
	internal override string Seen() => "button" + (Text != "" ? " " + Text : "") + (BackgroundSprite != "" ? " (" + BackgroundSprite + ")" : "")
		+ (State == ButtonState.Disabled || !IsInteractive ? ", disabled" : "");
}

public class dfSprite : dfControl
{
	public string SpriteName = "";
	public float FillAmount = 1;
	internal override string Seen() => "sprite " + SpriteName + (FillAmount != 1 ? ", fill " + FillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
}

public class dfPanel : dfControl { }

public class dfGUIManager : MonoBehaviour
{
	/// <summary>Asks for a new layout; nothing is drawn here, so there is nothing to redo.</summary>
	public void Invalidate() { }

	static IEnumerable<dfControl> Seen() => Object.FindObjectsOfType<dfControl>().Where(c => c.IsVisible);

	/// <summary>Clicks the visible, interactive control whose object has that name; false if none.</summary>
	public static bool Click(string name)
	{
		var control = Seen().FirstOrDefault(c => c.name == name && c.IsEnabled && c.IsInteractive);
		control?.DoClick();
		return control != null;
	}

	/// <summary>One line per visible control: its name and what is seen of it.</summary>
	public static List<string> Look() => Seen().Select(c => c.name + (c.Seen() is var s && s != "" ? ": " + s : "")).ToList();
}

/// <summary>A tween: sets the member named MemberName of Target from its start to its end value over
/// Length seconds, frame by frame, then raises TweenCompleted.</summary>
public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public Component Target;
	public string MemberName = "";
	public float Length = 1;
	public event TweenNotification TweenCompleted;
	float elapsed = -1;

	public bool IsPlaying => elapsed >= 0;
	internal abstract object Value(float t);

	public void Play()
	{
		elapsed = 0;
		Set(0);
	}
	public void Stop() => elapsed = -1;

	void Update()
	{
		if (!IsPlaying) return;
		elapsed += Time.deltaTime;
		float t = Length > 0 ? Mathf.Clamp01(elapsed / Length) : 1;
		Set(t);
		if (t < 1) return;
		elapsed = -1;
		Engine.Guard(() => TweenCompleted?.Invoke(this));
	}

	void Set(float t)
	{
		if (!Target) return;
		var type = Target.GetType();
		var p = type.GetProperty(MemberName);
		if (p != null) p.SetValue(Target, Value(t));
		else type.GetField(MemberName).SetValue(Target, Value(t));
	}
}

public class dfTweenFloat : dfTweenPlayableBase
{
	public float StartValue, EndValue;
	internal override object Value(float t) => Mathf.Lerp(StartValue, EndValue, t);
}

public class dfTweenVector3 : dfTweenPlayableBase
{
	public Vector3 StartValue, EndValue;
	internal override object Value(float t) => Vector3.Lerp(StartValue, EndValue, t);
}
