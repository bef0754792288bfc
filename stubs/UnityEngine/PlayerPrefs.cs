// Stand-in for UnityEngine's PlayerPrefs (Unity 4): kept in the JSON file PlayerPrefs.json under Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly object s_Lock = new object();
		static Store s_Store;
		static string s_File;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				string file = FilePath;
				if (s_Store == null || s_File != file)
				{
					s_File = file;
					s_Store = null;
					try { if (File.Exists(file)) s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file)); }
					catch (System.Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message); }
					if (s_Store == null) s_Store = new Store();
				}
				return s_Store;
			}
		}

		internal static void Reload() { lock (s_Lock) s_Store = null; }

		public static void Save()
		{
			lock (s_Lock) File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
		}

		static void Remove(Store d, string key) { d.Ints.Remove(key); d.Floats.Remove(key); d.Strings.Remove(key); }

		public static void SetInt(string key, int value) { lock (s_Lock) { Store d = Data; Remove(d, key); d.Ints[key] = value; } Save(); }
		public static void SetFloat(string key, float value) { lock (s_Lock) { Store d = Data; Remove(d, key); d.Floats[key] = value; } Save(); }
		public static void SetString(string key, string value) { lock (s_Lock) { Store d = Data; Remove(d, key); d.Strings[key] = value ?? ""; } Save(); }

		public static int GetInt(string key, int defaultValue) { int v; lock (s_Lock) return Data.Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { float v; lock (s_Lock) return Data.Floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { string v; lock (s_Lock) return Data.Strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key) { lock (s_Lock) { Store d = Data; return d.Ints.ContainsKey(key) || d.Floats.ContainsKey(key) || d.Strings.ContainsKey(key); } }
		public static void DeleteKey(string key) { lock (s_Lock) Remove(Data, key); Save(); }
		public static void DeleteAll() { lock (s_Lock) s_Store = new Store(); s_File = FilePath; Save(); }
	}
}
