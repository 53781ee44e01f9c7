// Stand-in for the Facebook SDK: a plain sign-in service whose friends come from the environment variable FB_FRIENDS.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

/// <summary>An answer of the SDK: its JSON text.</summary>
public class FBResult
{
	public string Text { get; }
	public FBResult(string text) { Text = text; }
}

public static class FB
{
	static int requests;

	public static bool IsLoggedIn { get; private set; }

	static FB() => UnityEngine.Engine.Restarted += () => IsLoggedIn = false;

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) => onInitComplete?.Invoke();
	public static void PublishInstall(FacebookDelegate callback) => callback?.Invoke(new FBResult("{}"));

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		callback?.Invoke(new FBResult("{\"is_logged_in\":true}"));
	}

	/// <summary>Invites the friends in FB_FRIENDS but the excluded ones; answers cancelled when none is left.</summary>
	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients,
		string data, string title, FacebookDelegate callback)
	{
		var friends = (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "")
			.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
			.Except(excludeIds ?? new string[0]).ToList();
		callback?.Invoke(new FBResult(friends.Count == 0 ? "{\"cancelled\":true}"
			: JsonSerializer.Serialize(new { request = (++requests).ToString(), to = friends })));
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double; null for bad text.</summary>
		public static object Deserialize(string json)
		{
			try
			{
				using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
