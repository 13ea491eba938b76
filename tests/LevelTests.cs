using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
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
		Program.Do("GamePlayUiManager.onWatchVideo");
		Assert.True(Active("rewardedNotAvailableDlg"));
		Assert.Contains("rewarded video requested", Out.ToString());
	}

	[Fact]
	public void HomeLoadsTheMenuWithOneSoundManager()
	{
		EnterLevel();
		GamePlayUiManager.Instance.onHome();
		Assert.True(Active("Loading"));
		Assert.Contains("SoundManager plays button_click once", Out.ToString());
		Assert.Contains("GamePlay_Sound stops", Out.ToString());
		Program.Do("wait 0");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Regex.Matches(Out.ToString(), "SoundManager plays menu_song").Count);
		var manager = Assert.Single(Engine.Objects, g => g.name == "SoundManager");
		Program.Do("MyMenu.OnSettings");
		Program.Do("MyMenu.OnSoundSetting");
		Program.Do("Music_Slider 0.4");
		Assert.Equal(0.4f, manager.GetComponent<AudioSource>().volume);
	}
}
