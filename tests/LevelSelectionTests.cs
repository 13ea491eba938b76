/*
 * Drives the main menu into level selection and checks which levels are locked, how the page
 * buttons cycle, what choosing a level saves and loads, and how going back restores the menu. Each
 * test starts from the fresh state Play sets up, so any prefs a test needs are written before
 * Program.Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Play
{
	/// <summary>
	/// A level counts as locked when the second child of its button object is active.
	/// </summary>
	static bool Locked(int level) => GameObject.Find("Level" + level).transform.GetChild(1).gameObject.activeSelf;

	[Fact]
	public void UnlockedLevelLoadsTheCareerLevel()
	{
		PlayerPrefs.SetInt("Coins", 5);
		PlayerPrefs.SetInt("UnlockLevels", 2);
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnPlay");
		Assert.Equal("5", Find<Text>("Coins_Text").text);
		Assert.False(Locked(2));
		Assert.True(Locked(3));
		((LevelSelection)UnityEngine.Object.FindObjectOfType(typeof(LevelSelection))).OnLevelSelect(2);
		Assert.Equal(Color.gray, Find<Image>("Level2").color);
		Assert.True(Active("Loading"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
		Assert.Contains("interstitial requested", Out.ToString());
		// The scene only changes when a frame runs, so the scene name is checked after the wait.
		Program.Do("wait 0");
		Assert.Equal("GamePlay-Career", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NothingSavedOpensLevelOneAndLockedOrNoSelectionLoadsNothing()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnPlay");
		// With no saved UnlockLevels, opening the selection writes 1, so only level 1 is open.
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevels"));
		Assert.False(Locked(1));
		Program.Do("LevelSelection.OnPlay");
		// Play with nothing chosen, then a locked level, must leave the menu scene and hide
		// Loading even after a frame.
		Program.Do("LevelSelection.OnLevelSelect 2");
		Program.Do("wait 1");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.False(Active("Loading"));
	}

	[Fact]
	public void PagesWrapAtBothEnds()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnPlay");
		// From Page1, two steps back give Page3 then Page2, and three steps forward give Page3,
		// Page1, Page2, so both ends wrap. Single checks that exactly one page is active after
		// each step.
		foreach (var (line, page) in new[] { ("OnPrevious", "Page3"), ("OnPrevious", "Page2"), ("OnNext", "Page3"), ("OnNext", "Page1"), ("OnNext", "Page2") })
		{
			Program.Do("LevelSelection." + line);
			Assert.Equal(page, Engine.Objects.Single(g => g.name.StartsWith("Page") && g.activeInHierarchy).name);
		}
	}

	[Fact]
	public void BackShowsTheMenuAndItsPromoAgain()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.onCpCancel");
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnBack");
		Assert.True(Active("Menu"));
		// The promo was closed before Play, yet Back shows it again along with the menu.
		Assert.True(Active("cpDlg"));
		Assert.False(Active("LevelSelection_Panel"));
	}
}
