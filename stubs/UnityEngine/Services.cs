// Stand-in for UnityEngine's Time, Input, PlayerPrefs, Application, Debug, Screen, QualitySettings,
// WaitForSeconds, WaitForEndOfFrame and RequireComponent: not Unity, only the members that the scripts of
// src/ and the start call. Input.SetAxis, Press and Release are the host's, not Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	//The pad: the host sets the axes and presses the buttons; a button's down and up last one frame.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly HashSet<string> up = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

		public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		public static void Press(string buttonName) => down.Add(buttonName);

		public static void Release(string buttonName) => up.Add(buttonName);

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}
	}

	//Kept in memory while the program runs.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;

		public static float GetFloat(string key) => prefs.TryGetValue(key, out var value) && value is float f ? f : 0;

		public static void SetInt(string key, int value) => prefs[key] = value;

		public static void SetFloat(string key, float value) => prefs[key] = value;

		public static bool HasKey(string key) => prefs.ContainsKey(key);

		public static void DeleteKey(string key) => prefs.Remove(key);

		public static void DeleteAll() => prefs.Clear();
	}

	//Levels in build order (Player.AddLevel); a load is carried out at the end of the frame.
	public static class Application
	{
		public static string loadedLevelName => Player.levelName;

		public static void LoadLevel(string name) => Player.pendingLevel = Player.levels.FindIndex(l => l.Key == name);

		public static void LoadLevel(int index) => Player.pendingLevel = index;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	//AddComponent adds the required component first, where the object has none.
	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		internal readonly Type requiredComponent;

		public RequireComponent(Type requiredComponent)
		{
			this.requiredComponent = requiredComponent;
		}
	}
}
