// Stand-in for the Easy Save 2 plug-in: the Save/Load calls the scripts make, written from those calls.
// A path is "file?tag=name"; each file is a text file under Application.persistentDataPath holding one
// "tag<TAB>value" line per tag, so values outlive the run that saved them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class ES2Settings
{
}

public static class ES2
{
	public static void Save<T>(T value, string path, ES2Settings settings)
	{
		string file, tag;
		Split(path, out file, out tag);
		Dictionary<string, string> tags = Read(file);
		tags[tag] = Uri.EscapeDataString(Convert.ToString(value, CultureInfo.InvariantCulture));
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> t in tags) lines.Add(t.Key + "\t" + t.Value);
		File.WriteAllLines(file, lines);
	}

	public static T Load<T>(string path, ES2Settings settings)
	{
		string file, tag, value;
		Split(path, out file, out tag);
		if (!Read(file).TryGetValue(tag, out value)) throw new IOException("ES2: nothing saved at " + path);
		return (T)Convert.ChangeType(Uri.UnescapeDataString(value), typeof(T), CultureInfo.InvariantCulture);
	}

	static void Split(string path, out string file, out string tag)
	{
		int q = path.IndexOf("?tag=", StringComparison.Ordinal);
		file = Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
		tag = q < 0 ? "" : path.Substring(q + 5);
	}

	static Dictionary<string, string> Read(string file)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		if (File.Exists(file))
			foreach (string line in File.ReadAllLines(file))
			{
				int t = line.IndexOf('\t');
				if (t >= 0) tags[line.Substring(0, t)] = line.Substring(t + 1);
			}
		return tags;
	}
}
