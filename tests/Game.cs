// Drives the player's scenes through its typed commands and the stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	protected readonly List<string> log = new List<string>();
	static bool registered;

	protected Game()
	{
		if (!registered) Scenes.Register();
		registered = true;
		Host.all.Clear();
		Host.version++;
		Host.invokes.Clear();
		Host.routines.Clear();
		Input.fingers = new Vector2[0];
		Input.mouseHeld = false;
		Input.acceleration = Vector3.zero;
		Input.mousePosition = Vector3.zero;
		Input.Apply();
		Input.Apply();
		AudioListener.volume = 1;
		Time.time = 0;
		UnityEngine.Random.InitState(7);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "dice-tests-" + Guid.NewGuid());
		Host.Log = log.Add;
	}

	public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

	/// <summary>Runs player commands, one a line.</summary>
	protected void Play(string commands)
	{
		foreach (string line in commands.Split('\n')) Program.Command(line);
	}

	/// <summary>A short tap: down for two frames, lifted, then three frames for the release to act.</summary>
	protected void Tap(float x, float y) => Play($"touch {x} {y}\nrun 2\nrelease\nrun 3");

	/// <summary>Taps the level strip's label and lets the strip slide in.</summary>
	protected void OpenLevelStrip()
	{
		Vector3 label = OnGui(Named("LevelLabel").Single().transform.position);
		Tap(label.x, label.y);
		Play("run 100");
	}

	protected static GameObject[] Named(string name) => Host.Live().Where(g => g.name == name).ToArray();
	protected static T One<T>(string name) where T : Component => Named(name).Single().GetComponent<T>();
	protected static GameObject[] Dice() => GameObject.FindGameObjectsWithTag("Dice");
	protected static Vector3 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);
	protected static Vector3 OnGui(Vector3 world) => GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>().WorldToScreenPoint(world);
	protected bool Logged(string text) => log.Any(l => l.Contains(text));
}
