// Stand-in for UnityEngine.Application (level loading at the end of the frame, AsyncOperation, the data folder, the
// system language from the current UI culture), SystemLanguage and SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// This stub lists only twelve languages and maps every other culture to Unknown; Unity's
	/// SystemLanguage has many more members, so their numbers differ too.
	/// </summary>
	public enum SystemLanguage { Arabic, Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public class AsyncOperation : YieldInstruction
	{
		internal string m_level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		// While false, the load stops at progress 0.9.
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Always "PC" in this stub; Unity reports the device's model.
		/// </summary>
		public static string deviceModel { get { return "PC"; } }
	}

	public static class Application
	{
		static readonly List<AsyncOperation> ms_loads = new List<AsyncOperation>();

		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; } = -1;
		public static bool isLoadingLevel { get { return ms_loads.Count > 0; } }
		/// <summary>
		/// Always false here, unlike Unity, where it is true inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }

		// Loads take effect at the end of the frame: the objects not kept by DontDestroyOnLoad are destroyed, then the
		// survivors get OnLevelWasLoaded(index).
		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { m_level = name };
			ms_loads.Add(op);
			return op;
		}

		public static void OpenURL(string url) { Engine.openedURLs.Add(url); }

		public static void Quit()
		{
			Engine.quitRequested = true;
			foreach (GameObject go in Engine.scene_objects())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray()) Engine.call(c, "OnApplicationQuit");
		}

		public static string persistentDataPath
		{
			get
			{
				string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
				string path = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, "super_kid_cannon");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name.Split('-')[0].ToLowerInvariant())
				{
					case "en": return SystemLanguage.English;
					case "es": return SystemLanguage.Spanish;
					case "fr": return SystemLanguage.French;
					case "it": return SystemLanguage.Italian;
					case "de": return SystemLanguage.German;
					case "pt": return SystemLanguage.Portuguese;
					case "zh": return SystemLanguage.Chinese;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "ar": return SystemLanguage.Arabic;
					case "ru": return SystemLanguage.Russian;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		internal static void end_of_frame()
		{
			foreach (AsyncOperation op in ms_loads.ToArray())
			{
				if (op.progress < 0.9f) op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				ms_loads.Remove(op);
				load(op.m_level);
				op.progress = 1f;
				op.isDone = true;
			}
		}

		static void load(string name)
		{
			foreach (GameObject go in Engine.scene_objects())
				if (!go.m_destroyed && go.transform.m_parent == null && !go.m_keep_on_load) Engine.destroy_now(go, true);
			loadedLevelName = name;
			loadedLevel = Engine.scenes.IndexOf(name);
			Time.ms_level_time = 0.0;
			Engine.sceneLoader?.Invoke(name);
			foreach (GameObject go in Engine.scene_objects())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (!c.m_destroyed) Engine.send_message(c, "OnLevelWasLoaded", loadedLevel, true);
		}

		internal static void reset()
		{
			ms_loads.Clear();
			loadedLevelName = "";
			loadedLevel = -1;
		}
	}
}
