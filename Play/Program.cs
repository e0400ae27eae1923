// The start: plays the game on the stand-in engine from commands typed on standard input, one a
// line. X and Y are screen pixels with the top-left origin, as `look` prints them.
//   wait SECONDS   runs the frames of that many seconds
//   press X Y      moves the mouse there and presses its button
//   move X Y       moves the mouse
//   release        releases the button
//   click X Y      a press and a release
//   key NAME       a KeyCode's name (Escape, Alpha1 ...), down for one frame
//   look           what the last GUI pass drew, and each shown sprite
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Menu");
		Engine.Frame();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try
		{
			switch (w[0])
			{
				case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
				case "press": MoveMouse(w); Input.SetMouseButton(true); Engine.Frame(); break;
				case "move": MoveMouse(w); Engine.Frame(); break;
				case "release": Input.SetMouseButton(false); Engine.Frame(); break;
				case "click": Run("press " + w[1] + " " + w[2]); Run("release"); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Engine.Frame(); break;
				case "look": Look(); break;
				default: Console.WriteLine("Unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("Bad command: " + line);
		}
	}

	static void MoveMouse(string[] w)
	{
		float x = float.Parse(w[1], CultureInfo.InvariantCulture), y = float.Parse(w[2], CultureInfo.InvariantCulture);
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
	}

	static void Look()
	{
		foreach (string drawn in GUI.screen)
			Console.WriteLine(drawn);
		foreach (GameObject go in Engine.objects)
		{
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if (renderer != null && renderer.enabled && renderer.sprite != null && Engine.Runs(go))
				Console.WriteLine("sprite " + go.name + " " + (Vector2)go.transform.position + " " + renderer.sprite.name);
		}
	}
}
