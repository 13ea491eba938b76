/*
 * Runs the game's scripts from a console: Main loads the main menu scene, then passes each input
 * line to Do until the engine quits or input runs out. Start registers builder methods that
 * SceneManager runs when a scene loads; each builder creates GameObjects and sets the scripts'
 * fields by hand. Do turns a line into a script method call, a slider change or a timed wait.
 * Every action ends with Step, which runs one frame and prints the tree of active objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the scripts in src/: builds the scenes from code, steps the frames and
/// turns typed lines into the player's clicks and drags.
/// </summary>
public static class Program
{
	/// <summary>
	/// 1/32 is a power of two, so the sums of frames in a wait add up exactly.
	/// </summary>
	const float Frame = 1f / 32;

	public static void Main()
	{
		Start("MainMenu");
		string line;
		// The quit flag is checked before reading, so a line that quits the game ends the loop
		// without waiting for more input.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}

	/// <summary>
	/// Lists the scenes as Unity's build settings do and runs the first one to its first frame.
	/// </summary>
	public static void Start(string scene)
	{
		SceneManager.scenes["MainMenu"] = MainMenu;
		SceneManager.scenes["GamePlay"] = GamePlay;
		// The career scene is built by the same method as the normal game scene.
		SceneManager.scenes["GamePlay-Career"] = GamePlay;
		SceneManager.LoadScene(scene);
		Step();
	}

	/// <summary>
	/// One player action: "Class.Method [argument]" clicks the button whose OnClick calls that
	/// handler, "ObjectName value" drags that slider, "wait seconds" lets the game run.
	/// </summary>
	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var call = words[0].Split('.');
		// Only a word with exactly one dot is treated as a call: the part before the dot names a
		// type in the game scripts' assembly, and the active instance of that type is found.
		var script = call.Length == 2 ? UnityEngine.Object.FindObjectOfType(typeof(MyMenu).Assembly.GetType(call[0])) : null;
		var handler = script?.GetType().GetMethod(call[1]);
		if (words[0] == "wait")
		{
			// Starting at one frame and stopping below the limit leaves one frame for Step at the
			// end; for "wait 1" this loop runs 31 frames and Step runs the 32nd.
			for (float time = Frame; time < float.Parse(words[1]); time += Frame)
			{
				Engine.Step(Frame);
			}
		}
		else if (handler != null)
		{
			// Each parameter takes the following word, converted to that parameter's type, so
			// "Class.Method 3" gives an int parameter 3; extra words are ignored.
			handler.Invoke(script, handler.GetParameters().Select((parameter, i) => Convert.ChangeType(words[i + 1], parameter.ParameterType)).ToArray());
		}
		else if (GameObject.Find(words[0])?.GetComponent<Slider>() is Slider slider)
		{
			// Setting the value raises onValueChanged, which calls the volume handlers wired up in
			// MainMenu.
			slider.value = float.Parse(words[1]);
		}
		else
		{
			Console.WriteLine($"nothing active is called {words[0]}");
		}
		Step();
	}

	/// <summary>
	/// Runs a frame, then prints the scene and its active objects.
	/// </summary>
	static void Step()
	{
		Engine.Step(Frame);
		Console.WriteLine($"[{SceneManager.GetActiveScene().name}]");
		// Only root objects start here; Show walks their children.
		foreach (var g in Engine.Objects.Where(g => g.transform.parent == null))
		{
			Show(g.transform, "  ");
		}
	}

	static void Show(Transform t, string indent)
	{
		var g = t.gameObject;
		// An inactive object is skipped together with its whole subtree.
		if (g.activeSelf)
		{
			var text = g.GetComponent<Text>();
			var slider = g.GetComponent<Slider>();
			var image = g.GetComponent<Image>();
			Console.WriteLine(indent + g.name + (text != null ? $" \"{text.text}\"" : "") + (slider != null ? $" {slider.value}" : "")
				+ (image != null ? $" {image.color} fill {image.fillAmount}" : ""));
			for (int i = 0; i < t.childCount; i++)
			{
				Show(t.GetChild(i), indent + "  ");
			}
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// With no parent, the object stays a root.
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static void MainMenu()
	{
		var sound = Add<SoundManager>("SoundManager");
		sound.gameObject.AddComponent<AudioSource>();
		// GamePlay_audio_source is private and [SerializeField]: set as Unity's scene loader would.
		typeof(SoundManager).GetField("GamePlay_audio_source", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(sound, Add<AudioSource>("GamePlay_Sound", sound.gameObject));
		sound.first_gameplay_sound = new AudioClip { name = "menu_song" };
		sound.second_gameplay_sound = new AudioClip { name = "gameplay_song" };
		sound.button_sound_clip = new AudioClip { name = "button_click" };
		sound.DevelopmentMode = false;

		var menu = Add<MyMenu>("Menu");
		var m = menu.gameObject;
		menu.Coins_Text = Add<Text>("Coins_Text", m);
		menu.Setting_dlg = Make("Setting_dlg", m, false);
		menu.SoundSetting_dlg = Make("SoundSetting_dlg", m, false);
		menu.QualitySetting_dlg = Make("QualitySetting_dlg", m, false);
		menu.Exit_dlg = Make("Exit_dlg", m, false);
		menu.Language_dlg = Make("Language_dlg", m, false);
		menu.CustomAdd_dlg = Make("CustomAdd_dlg", m);
		menu.Music = Add<Slider>("Music_Slider", menu.SoundSetting_dlg);
		menu.SoundFX = Add<Slider>("FX_Slider", menu.SoundSetting_dlg);
		menu.Music.onValueChanged.AddListener(value => menu.MainMenuVolume());
		menu.SoundFX.onValueChanged.AddListener(value => menu.GamePlayVolume());
		menu.Button_anim = new[] { Add<Animator>("Play_Button", m), Add<Animator>("Exit_Button", m) };
		foreach (var animator in menu.Button_anim)
		{
			animator.enabled = false;
		}
		menu.cpDlg = Make("cpDlg", m);
		menu.noAdsBtn = Make("noAdsBtn", m);

		// Level buttons: child 0 shows the number, child 1 is the lock.
		var levels = Add<LevelSelection>("LevelSelection", menu.Next = Make("LevelSelection_Panel", null, false));
		var l = levels.gameObject;
		levels.Levels = Make("Levels", l);
		for (int i = 1; i <= 6; i++)
		{
			var button = Add<Image>("Level" + i, levels.Levels);
			Add<Text>("Number", button.gameObject).text = i.ToString();
			Make("Lock", button.gameObject);
		}
		// Only the first page starts active.
		levels.levelObjects = new[] { Make("Page1", l), Make("Page2", l, false), Make("Page3", l, false) };
		levels.Loading = Make("Loading", l, false);
		levels.Coins_Text = Add<Text>("Coins_Text", l);
		levels._Back = m;
	}

	static void GamePlay()
	{
		var ui = Add<GamePlayUiManager>("GamePlay");
		var g = ui.gameObject;
		var loader = g.AddComponent<LevelLoaderGamePlay>();
		ui.pauseDlg = Make("pauseDlg", g, false);
		ui.levelCompleteDlg = Make("levelCompleteDlg", g, false);
		ui.levelFailedDlg = Make("levelFailedDlg", g, false);
		ui.timeUpDlg = Make("timeUpDlg", g, false);
		ui.rewardedNotAvailableDlg = Make("rewardedNotAvailableDlg", g, false);
		loader.Loading = Make("Loading", g, false);
		loader.LoadingFillBar = Add<Image>("Fill", loader.Loading);
		loader.progresstext = Add<Text>("Percent", loader.Loading);
		// The timer's Awake sets TimeScript.Instance, which the game scripts use to reach it.
		Add<TimeScript>("Timer");
	}
}
