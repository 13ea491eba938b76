/*
 * Plays through the gameplay scene: entering a level, the countdown, pausing, the end-of-level
 * dialogs, reloading, and the sound manager kept across scene loads. Most tests check time by
 * reading Time.timeScale and by letting frames run with "wait", whose seconds are scaled by
 * timeScale.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	static void EnterLevel()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnLevelSelect 1");
	}

	[Fact]
	public void LevelRunsTimeAndSwapsTheSongs()
	{
		Program.Start("MainMenu");
		// Time is frozen before the level is chosen, so the assertion below shows that entering a
		// level sets timeScale back to 1.
		Time.timeScale = 0;
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnLevelSelect 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("SoundManager stops", Out.ToString());
		Assert.Contains("GamePlay_Sound plays gameplay_song", Out.ToString());
	}

	[Fact]
	public void TimerOpensTimeUpAfterHundredSeconds()
	{
		Program.Start("GamePlay");
		// 99 seconds are not enough and one more reaches the 100-second limit, so the time-up
		// dialog opens on exactly the second that crosses it and freezes time.
		Program.Do("wait 99");
		Assert.False(Active("timeUpDlg"));
		Program.Do("wait 1");
		Assert.True(Active("timeUpDlg"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void WatchVideoOpensRewardedNotAvailable()
	{
		Program.Start("GamePlay");
		// The ad stub never has a rewarded video, so this always takes the not-available path.
		Program.Do("GamePlayUiManager.onWatchVideo");
		Assert.True(Active("rewardedNotAvailableDlg"));
		Assert.Contains("rewarded video requested", Out.ToString());
	}

	[Fact]
	public void HomeLoadsTheMenuWithOneSoundManager()
	{
		EnterLevel();
		Program.Do("GamePlayUiManager.onHome");
		Assert.True(Active("Loading"));
		Assert.Contains("SoundManager plays button_click once", Out.ToString());
		Assert.Contains("GamePlay_Sound stops", Out.ToString());
		Program.Do("wait 0");
		// One frame of an async load leaves progress at 0.3. That is a third of the 0.9 at which
		// the load completes, shown as 33%.
		Assert.Equal("33%", Find<Text>("Percent").text);
		Program.Do("wait 1");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// The song plays once on the first menu and once after returning. A single SoundManager
		// object means the kept one survived and no second copy was added. The slider then moving
		// that object's volume shows the menu is wired to the kept instance.
		Assert.Equal(2, Regex.Matches(Out.ToString(), "SoundManager plays menu_song").Count);
		var manager = Assert.Single(Engine.Objects, g => g.name == "SoundManager");
		Program.Do("MyMenu.OnSettings");
		Program.Do("MyMenu.OnSoundSetting");
		Program.Do("Music_Slider 0.4");
		Assert.Equal(0.4f, manager.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void PauseHoldsTheTimerAndResumeGoesOn()
	{
		EnterLevel();
		// 50 seconds pass, then 200 seconds while paused cause no time-up, and 50 more after
		// resuming do. So the pause neither counts nor resets the remaining time.
		Program.Do("wait 50");
		Program.Do("GamePlayUiManager.OnPause");
		Assert.True(Active("pauseDlg"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("SoundManager plays button_click once", Out.ToString());
		Program.Do("wait 200");
		Assert.False(Active("timeUpDlg"));
		Program.Do("GamePlayUiManager.OnResume");
		Assert.False(Active("pauseDlg"));
		Assert.Equal(1, Time.timeScale);
		Program.Do("wait 50");
		Assert.True(Active("timeUpDlg"));
	}

	[Theory]
	[InlineData("LevelCompleteDlg", "levelCompleteDlg")]
	[InlineData("LevelFailedDlg", "levelFailedDlg")]
	public void LevelEndDialogFreezesTimeAndStopsTheTimer(string handler, string dialog)
	{
		Program.Start("GamePlay");
		Program.Do("GamePlayUiManager." + handler);
		Assert.True(Active(dialog));
		Assert.Equal(0, Time.timeScale);
		// Time is unfrozen by hand so that 100 seconds really pass. Only the stopped timer can
		// then keep the time-up dialog shut.
		Time.timeScale = 1;
		Program.Do("wait 100");
		Assert.False(Active("timeUpDlg"));
	}

	[Fact]
	public void RestartAndNextLoadGamePlayAfresh()
	{
		EnterLevel();
		Program.Do("GamePlayUiManager.onRestart");
		Assert.True(Active("Loading"));
		Program.Do("wait 1");
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
		Program.Do("GamePlayUiManager.OnPause");
		Program.Do("GamePlayUiManager.onNext");
		Assert.True(Active("Loading"));
		Program.Do("wait 1");
		// Restart and Next each reload GamePlay. Leaving from the pause dialog must still give a
		// scene with no pause dialog and running time. Restart, pause and next make the three
		// button clicks.
		Assert.Equal(2, Regex.Matches(Out.ToString(), "scene GamePlay loaded").Count);
		Assert.False(Active("pauseDlg"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(3, Regex.Matches(Out.ToString(), "plays button_click once").Count);
	}

	[Fact]
	public void SoundManagerIsKeptWithItsVolumesAndWritesTheFlag()
	{
		Program.Start("MainMenu");
		Assert.Equal("false", PlayerPrefs.GetString("DevelopmentMode"));
		var manager = GameObject.Find("SoundManager");
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnLevelSelect 1");
		Assert.Same(manager, GameObject.Find("SoundManager"));
		// The manager was found before the load, and Assert.Same proves it is the same object
		// after it. The volumes 0.7 and 0.3 are the defaults when no volume is saved.
		Assert.Equal(0.7f, manager.GetComponent<AudioSource>().volume);
		Assert.Equal(0.3f, Find<AudioSource>("GamePlay_Sound").volume);
	}

	[Fact]
	public void DevelopmentModePlaysNoMusicAndRequestsNoAd()
	{
		Program.Start("GamePlay");
		// The menu builder is wrapped so DevelopmentMode is set after the scene is built but
		// before its scripts wake, since Load wakes only after the builder returns.
		var release = SceneManager.scenes["MainMenu"];
		SceneManager.scenes["MainMenu"] = () =>
		{
			release();
			Find<SoundManager>("SoundManager").DevelopmentMode = true;
		};
		Program.Do("GamePlayUiManager.onHome");
		Program.Do("wait 1");
		Program.Do("MyMenu.OnExit");
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnLevelSelect 1");
		Assert.Equal("GamePlay-Career", SceneManager.GetActiveScene().name);
		// Exit and Play would each request an interstitial and the menu and level would play
		// songs, so the absence of both shows development mode blocks them.
		Assert.DoesNotContain("_song", Out.ToString());
		Assert.DoesNotContain("interstitial", Out.ToString());
	}
}
