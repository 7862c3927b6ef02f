// SKELETON
using UnityEngine;

public class ES2Settings {
}
public static class ES2 {
	public static void Save<T>(T value, string path, ES2Settings settings) {}
	public static T Load<T>(string path, ES2Settings settings) { return default(T); }
}
