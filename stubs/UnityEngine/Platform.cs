// Stand-in for Unity's UnityEngine (engine host): device, storage and asset services, written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Japanese, Korean }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static void OpenURL(string u) => Console.WriteLine("OpenURL: " + u);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920, while Unity reports the device's screen size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("Vibrate");
	}

	public struct LayerMask
	{
		static string[] n = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Skin", "Daily", "Car", "Drop", "Feedback" };
		public static int NameToLayer(string s) => Array.IndexOf(n, s);
		internal static bool Named(int l) => l > 0 && l < n.Length && n[l] != null;
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Loads only text files (.csv, .json, .txt) beside the program, so any other T gives null;
		/// Unity loads every asset type.
		/// </summary>
		public static T Load<T>(string n) where T : Object
		{
			foreach (var e in new[] { ".csv", ".json", ".txt" })
			{
				var f = Path.Combine(AppContext.BaseDirectory, "Resources", n + e);
				if (File.Exists(f)) return new TextAsset { name = Path.GetFileName(n), text = File.ReadAllText(f) } as T;
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		static string p = AppContext.BaseDirectory + "playerprefs.txt";
		static Dictionary<string, string> d;
		public static string Path { get => p; set { p = value; d = null; } }
		static Dictionary<string, string> D => d ??= File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(p)) : new();
		static string G(string k, char t) => D.TryGetValue(k, out var v) && v[0] == t ? v[1..] : null;
		static void S(string k, string v) { D[k] = v; Save(); }
		public static int GetInt(string k, int v = 0) => G(k, 'i') is string s ? int.Parse(s) : v;
		public static float GetFloat(string k, float v = 0) => G(k, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : v;
		public static string GetString(string k, string v = "") => G(k, 's') ?? v;
		public static void SetInt(string k, int v) => S(k, "i" + v);
		public static void SetString(string k, string v) => S(k, "s" + v);
		public static void Save() => File.WriteAllText(p, JsonSerializer.Serialize(D));
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
