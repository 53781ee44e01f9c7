// Stand-in for the MasterAudio plug-in: a device that keeps the sounds played, the playlist clip and what is muted.
using System.Collections.Generic;

public static class MasterAudio
{
	/// <summary>Every sound played, in order.</summary>
	public static readonly List<string> SoundsPlayed = new List<string>();
	public static readonly HashSet<string> MutedBuses = new HashSet<string>();
	public static string PlaylistClip;
	public static bool PlaylistMuted;

	static MasterAudio() => UnityEngine.Engine.Restarted += () =>
	{
		SoundsPlayed.Clear();
		MutedBuses.Clear();
		PlaylistClip = null;
		PlaylistMuted = false;
	};

	public static void PlaySound(string sound, float volume = 1) => SoundsPlayed.Add(sound);
	public static void TriggerPlaylistClip(string clip) => PlaylistClip = clip;
	public static void MutePlaylist() => PlaylistMuted = true;
	public static void UnmutePlaylist() => PlaylistMuted = false;
	public static void MuteBus(string bus) => MutedBuses.Add(bus);
	public static void UnmuteBus(string bus) => MutedBuses.Remove(bus);
}
