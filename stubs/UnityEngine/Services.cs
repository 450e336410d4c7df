// Stand-in for the Unity engine's services (UnityEngine): time, log, input, application, scenes, PlayerPrefs, resources, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Engine.FrameTime * timeScale;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
		/// <summary>
		/// The button number is ignored here; Unity reports only the button asked for.
		/// </summary>
		public static bool GetMouseButton(int button) => Engine.Mouse;
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);
		public static void Quit()
		{
			Engine.Print("Quit");
			Engine.QuitRequested = true;
		}
		public static void LoadLevel(string name) => Engine.LoadScene(name);
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			bool was = Engine.assetMode;
			Engine.assetMode = true;
			try { return Engine.Resources.TryGetValue(path, out var make) ? make() : null; }
			finally { Engine.assetMode = was; }
		}
	}

	/// PlayerPrefs, kept in the file that Engine.Start names, one "type key value" line each.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			// Every set rewrites the file at once; Unity writes PlayerPrefs on Save or on quit.
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : "f") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}

	/// A GET made at once. The address asked is the setting WWW_ADDRESS (a server on this machine), never the
	/// one the game names; unset, the device has no connection.
	public class WWW
	{
		public string error;

		public WWW(string url)
		{
			string address = Environment.GetEnvironmentVariable("WWW_ADDRESS");
			if (string.IsNullOrEmpty(address)) { error = "no connection"; return; }
			try
			{
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
				var response = client.GetAsync(address).Result;
				if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode).ToString();
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.LoadScene(name);
	}
}

namespace UnityEngine.Analytics
{
	static class Unused { }
}
