using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test with the engine fresh: no prefs, no objects, no script instances, time running,
/// and what the stand-in reports in Out.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter Out = new();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		foreach (var g in Engine.Objects.ToList())
		{
			UnityEngine.Object.Destroy(g);
		}
		SoundManager.Instance = null;
		GamePlayUiManager.Instance = null;
		TimeScript.Instance = null;
		Time.timeScale = 1;
		Engine.quit = false;
		Console.SetOut(Out);
	}

	protected static bool Active(string name) => GameObject.Find(name) != null;
	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
