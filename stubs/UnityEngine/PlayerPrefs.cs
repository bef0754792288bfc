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
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly object s_Lock = new object();
		static readonly string s_Path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static readonly Store s_Store = Load();

		static Store Load()
		{
			Store store = null;
			try { if (File.Exists(s_Path)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(s_Path)); }
			catch (System.Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + s_Path + ": " + e.Message); }
			return store ?? new Store();
		}

		public static void Save()
		{
			lock (s_Lock) File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
		}

		static void Remove(string key) { s_Store.Ints.Remove(key); s_Store.Strings.Remove(key); }

		/// <summary>
		/// Unity writes to disk only on Save or when the application quits. Here the whole file is
		/// rewritten on every SetInt, SetString and DeleteKey, so the time taken grows with the
		/// store.
		/// </summary>
		public static void SetInt(string key, int value) { lock (s_Lock) { Remove(key); s_Store.Ints[key] = value; } Save(); }
		public static void SetString(string key, string value) { lock (s_Lock) { Remove(key); s_Store.Strings[key] = value ?? ""; } Save(); }

		public static int GetInt(string key, int defaultValue) { int v; lock (s_Lock) return s_Store.Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue) { string v; lock (s_Lock) return s_Store.Strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key) { lock (s_Lock) return s_Store.Ints.ContainsKey(key) || s_Store.Strings.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_Lock) Remove(key); Save(); }
	}
}
