using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is one shared world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene the way the start does and plays it with the start's commands.</summary>
public abstract class SceneTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest(string scene)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		UnityEngine.Random.seed = 1;
		Time.timeScale = 1;
		Physics2D.gravity = new Vector2(0, -9.81f);
		Application.hasQuit = false;
		A_Language.language = A_Language.Language.ENGLISH;
		Input.SetMouseButton(false);
		Console.SetOut(output);
		Scenes.Register();
		Load(scene);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static string Drawn { get { return string.Join("\n", GUI.screen); } }

	/// <summary>The first component of that type outside the prefabs, active or not.</summary>
	protected static T Find<T>() where T : Component
	{
		return Engine.objects.Where(go => !go.isPrefab).Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	protected static A_Enemy[] ActiveEnemies()
	{
		return Engine.objects.Where(Engine.Runs).Select(go => go.GetComponent<A_Enemy>()).Where(e => e != null).ToArray();
	}

	/// <summary>The screen pixel, top-left origin, over a world point of the view x -16..16, y 0..18.</summary>
	protected static string Pixel(Vector3 v)
	{
		return ((v.x + 16) * 60).ToString("0") + " " + ((18 - v.y) * 60).ToString("0");
	}
}
