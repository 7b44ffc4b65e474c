// Stand-in for the engine's PlayerPrefs: typed keys kept in memory, saved to the host's file (name<TAB>type<TAB>value).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string path;
		static CultureInfo inv = CultureInfo.InvariantCulture;

		internal static void Load(string file)
		{
			path = file;
			prefs.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t', 3);
				if (p.Length < 3) continue;
				prefs[p[0]] = p[1] == "int" ? int.Parse(p[2], inv) : p[1] == "float" ? float.Parse(p[2], inv) : (object)p[2];
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (path != null) File.WriteAllLines(path, Dump());
		}

		public static string[] Dump()
		{
			var lines = new List<string>();
			foreach (var kv in prefs)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string value = kv.Value is float f ? f.ToString("R", inv) : Convert.ToString(kv.Value, inv);
				lines.Add(kv.Key + "\t" + type + "\t" + value);
			}
			return lines.ToArray();
		}
	}
}
