public static class Storage {

	public static string SerializeToString (object o) { return null; }
	public static T Deserialize<T> (string s) { return default(T); }
}
