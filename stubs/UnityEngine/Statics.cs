// Stand-in for the Unity engine (not rebuilt here): time, randomness, logging, input, screen,
// application scenes and resources.
using System;
using System.IO;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Fixed values stand in for Unity's live clock, screen and input, and time is read from the
	/// engine clock.
	/// </summary>
	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		/// <summary>
		/// Always 0.02 here, whereas Unity reports each frame's actual duration.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}

	public static partial class Debug
	{
		internal static Ray lastRay;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
		public static void DrawRay(Vector3 start, Vector3 dir) { lastRay = new Ray { origin = start, direction = dir }; }
	}

	public enum KeyCode { None = 0, Escape = 27, Q = 113 }

	public static partial class Input
	{
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// An unknown axis gives 0 here, whereas Unity throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static string loadedLevelName { get { return Engine.levelName; } }
		public static int loadedLevel { get { return Engine.levelIndex; } }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.* beside the game's assembly.
		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
					return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
			return null;
		}
	}
}
