// The start: the host's part of the Unity player. It loads level 0, then runs the commands typed one a line
// (see the README) and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Sixty frames per simulated second; "wait 0.3" rounds 0.3 / (1/60) to 18 frames.
	/// </summary>
	const float frameLength = 1 / 60f;
	static readonly List<string> sounds = new List<string>();

	public static void Main()
	{
		// The invariant culture makes float parsing and formatting use "." whatever the machine's
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Application.LoadLevel(0);
		// LoadLevel only marks the level as pending. This zero-length frame carries out the load
		// without advancing Time.time, so the first print shows the menu at t=0.0.
		Frame(0);
		Print();
		for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
		{
			if (Command(line))
				Print();
			else
				Console.WriteLine("commands: up, down, left, right, fire1, fire2, wait S, quit");
		}
	}

	//Runs one command; false, with nothing run, for an unknown one.
	public static bool Command(string line)
	{
		// Empty entries are dropped, so extra spaces are ignored. A blank line gives "", fails the
		// wait check and prints the usage line.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "up": Stick("Vertical", 1); return true;
			case "down": Stick("Vertical", -1); return true;
			case "left": Stick("Horizontal", -1); return true;
			case "right": Stick("Horizontal", 1); return true;
			case "fire1": Button("Fire1"); return true;
			case "fire2": Button("Fire2"); return true;
		}
		float seconds;
		if (words.Length != 2 || words[0] != "wait" || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			return false;
		// If the rounded frame count is zero or negative, no frames run but the command still
		// counts as known.
		for (var i = 0; i < Mathf.Round(seconds / frameLength); i++)
			Frame(frameLength);
		return true;
	}

	/// <summary>
	/// The axis is held for one frame and zeroed for the next, so each move costs two frames.
	/// </summary>
	static void Stick(string axis, float value)
	{
		Input.SetAxis(axis, value);
		Frame(frameLength);
		Input.SetAxis(axis, 0);
		Frame(frameLength);
	}

	/// <summary>
	/// A button's down and up each last one frame, because Input.EndFrame clears both sets.
	/// </summary>
	static void Button(string name)
	{
		Input.Press(name);
		Frame(frameLength);
		Input.Release(name);
		Frame(frameLength);
	}

	//Runs a frame and notes each clip that began in it.
	static void Frame(float length)
	{
		Player.Frame(length);
		// time equals 0 only when Play was called at the current Time.time, and isPlaying also
		// needs a clip with a length above zero.
		foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
			if (source.isPlaying && source.time == 0)
				sounds.Add(source.clip.name);
	}

	static void Print()
	{
		Console.WriteLine("== " + Application.loadedLevelName + " t=" + Time.time.ToString("F1", CultureInfo.InvariantCulture));
		var shown = Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled).ToList();
		foreach (var renderer in shown)
		{
			var text = (TextMesh)renderer.GetComponent(typeof(TextMesh));
			if (text != null)
				Console.WriteLine(renderer.name + ": \"" + text.text.Replace("\n", " ") + "\"");
		}
		var block = GameObject.Find("Block");
		if (block != null)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Block ({0:F1}, {1:F1}) scale {2:F2}{3}", block.transform.position.x, block.transform.position.z, block.transform.localScale.x, block.renderer.enabled ? "" : " hidden"));
		// Renderers without text, other than Block, are grouped by name and printed with counts,
		// such as "OButton x1".
		foreach (var group in shown.Where(r => r.GetComponent(typeof(TextMesh)) == null && r.name != "Block").GroupBy(r => r.name))
			Console.WriteLine(group.Key + " x" + group.Count());
		foreach (var clip in sounds.Distinct())
			Console.WriteLine("sound: " + clip);
		sounds.Clear();
	}
}
