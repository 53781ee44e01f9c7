using System.Text.Json;

/// <summary>
/// Objects as text for PlayerPrefs, in JSON.
/// </summary>
public static class Storage {

	public static string SerializeToString (object o) {
		return JsonSerializer.Serialize(o);
	}

	public static T Deserialize<T> (string s) {
		return JsonSerializer.Deserialize<T>(s);
	}
}
