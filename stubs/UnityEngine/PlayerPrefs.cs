// Stand-in for UnityEngine.PlayerPrefs: string values kept in a JSON file (playerprefs.json) in the folder named by the
// environment variable PLAYERPREFS_DIR, else Application.persistentDataPath; every change is written through.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> ms_values;

		static string file
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Application.persistentDataPath;
				Directory.CreateDirectory(dir);
				return Path.Combine(dir, "playerprefs.json");
			}
		}

		static Dictionary<string, string> values
		{
			get
			{
				if (ms_values == null)
				{
					string path = file;
					ms_values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
						: new Dictionary<string, string>();
				}
				return ms_values;
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out string v) ? v : defaultValue;
		}
		/// <summary>
		/// Unity writes preferences to disk only on Save or on quit, while this stub rewrites the
		/// whole file on every SetString.
		/// </summary>
		public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void drop_cache() { ms_values = null; }
	}
}
