// Stand-in for PlayerPrefsX: int arrays kept on PlayerPrefs as comma-separated strings.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));

	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : Array.ConvertAll(s.Split(','), int.Parse);
	}

	/// <summary>The stored array, or one of defaultSize filled with defaultValue when the key is missing.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key)) return GetIntArray(key);
		var a = new int[defaultSize];
		Array.Fill(a, defaultValue);
		return a;
	}
}
