/*
 * Checks the main menu: what it shows on open, its settings dialogs and volume sliders, quality
 * and link buttons, the promo and custom-ad dialogs, and Play and Exit. The volume, coin and NoAds
 * values come from PlayerPrefs written before Program.Start or from the defaults when nothing is
 * saved.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuOpensWithPromoCoinsVolumesAndSong()
	{
		PlayerPrefs.SetInt("Coins", 7);
		Program.Start("MainMenu");
		var menu = (MyMenu)UnityEngine.Object.FindObjectOfType(typeof(MyMenu));
		Assert.True(Active("cpDlg"));
		Assert.Equal("7", Find<Text>("Coins_Text").text);
		// With no saved volumes, the sliders start at 0.7 for music and 0.3 for effects, and the
		// sources take the same values.
		Assert.Equal(0.7f, menu.Music.value);
		Assert.Equal(0.3f, menu.SoundFX.value);
		Assert.Equal(0.3f, Find<AudioSource>("GamePlay_Sound").volume);
		Assert.Contains("SoundManager plays menu_song at volume 0.7", Out.ToString());
	}

	[Fact]
	public void MenuStartingBeforeTheSoundManagerStillPlaysTheSong()
	{
		Program.Start("GamePlay");
		var build = SceneManager.scenes["MainMenu"];
		// Moving the SoundManager to the end of Engine.Objects makes the menu's scripts wake and
		// start before it. The song must still play in that order.
		SceneManager.scenes["MainMenu"] = () =>
		{
			build();
			var sound = GameObject.Find("SoundManager");
			Engine.Objects.Remove(sound);
			Engine.Objects.Add(sound);
		};
		Program.Do("GamePlayUiManager.onHome");
		Program.Do("wait 1");
		Assert.Contains("SoundManager plays menu_song", Out.ToString());
	}

	[Theory]
	[InlineData("Yes", false)]
	[InlineData("yes", true)]
	public void NoAdsHidesTheButtonOnlyWhenYes(string noAds, bool shown)
	{
		// Only the exact string "Yes" hides the button; "yes" differs in case and leaves it shown.
		PlayerPrefs.SetString("NoAds", noAds);
		Program.Start("MainMenu");
		Assert.Equal(shown, Active("noAdsBtn"));
	}

	[Fact]
	public void SettingsDialogsOpenReplaceAndClose()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnSettings");
		Assert.True(Active("Setting_dlg"));
		Program.Do("MyMenu.OnSettings_Cross");
		Assert.False(Active("Setting_dlg"));
		// Each sub-dialog replaces the settings dialog and closes with its own cross.
		foreach (var (open, dialog, close) in new[] { ("OnSoundSetting", "SoundSetting_dlg", "OnSoundSetting_Cross"),
			("OnGraphicSetting", "QualitySetting_dlg", "OngraphicSettings_Cross"), ("OnLanguageSetting", "Language_dlg", "OnLanguageSettings_Cross") })
		{
			Program.Do("MyMenu.OnSettings");
			Program.Do("MyMenu." + open);
			Assert.True(Active(dialog));
			Assert.False(Active("Setting_dlg"));
			Program.Do("MyMenu." + close);
			Assert.False(Active(dialog));
		}
	}

	[Fact]
	public void VolumeSlidersSetTheSourcesAndAreShownAgain()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnSettings");
		Program.Do("MyMenu.OnSoundSetting");
		Program.Do("Music_Slider 0.5");
		Program.Do("FX_Slider 0.2");
		Assert.Equal(0.5f, Find<AudioSource>("SoundManager").volume);
		Assert.Equal(0.2f, Find<AudioSource>("GamePlay_Sound").volume);
		// The slider values are saved, and after a round trip through a level the reopened menu
		// reads them back into the sliders.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MainMenu_Volume"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("GamePlay_Volume"));
		Program.Do("MyMenu.OnPlay");
		Program.Do("LevelSelection.OnLevelSelect 1");
		Program.Do("GamePlayUiManager.onHome");
		Program.Do("wait 1");
		var menu = (MyMenu)UnityEngine.Object.FindObjectOfType(typeof(MyMenu));
		Assert.Equal(0.5f, menu.Music.value);
		Assert.Equal(0.2f, menu.SoundFX.value);
	}

	[Fact]
	public void QualitySetsTheLevel()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.Quality 2");
		Assert.Contains("quality level 2", Out.ToString());
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Program.Start("MainMenu");
		// Four lines pass a URL and four pass none. Eight opens in all and each passed URL
		// appearing means every button opens an https link, the four without an argument using
		// their own.
		foreach (var line in new[] { "Game https://a.example", "More", "onCpClick", "Policy", "Rate https://b.example",
			"OnGame https://c.example", "Facebook", "OnShowCustomAdd https://d.example" })
		{
			Program.Do("MyMenu." + line);
		}
		Assert.Equal(8, Regex.Matches(Out.ToString(), "open https://").Count);
		foreach (var site in "abcd")
		{
			Assert.Contains($"open https://{site}.example", Out.ToString());
		}
	}

	[Fact]
	public void PromoAndCustomAdDialogsClose()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.onCpCancel");
		Assert.False(Active("cpDlg"));
		Program.Do("MyMenu.OnHideCustomAdd");
		Assert.False(Active("CustomAdd_dlg"));
		// Hiding the custom ad leaves the Play and Exit button animators enabled.
		Assert.True(Find<Animator>("Play_Button").enabled);
		Assert.True(Find<Animator>("Exit_Button").enabled);
	}

	[Fact]
	public void PlayShowsLevelSelectionAndRequestsAnAd()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnPlay");
		Assert.True(Active("LevelSelection_Panel"));
		Assert.False(Active("Menu"));
		Assert.Contains("interstitial requested", Out.ToString());
	}

	[Fact]
	public void ExitAsksThenQuits()
	{
		Program.Start("MainMenu");
		Program.Do("MyMenu.OnExit");
		Assert.True(Active("Exit_dlg"));
		// Opening the exit dialog also requests an interstitial; No only closes it and Yes quits.
		Assert.Contains("interstitial requested", Out.ToString());
		Program.Do("MyMenu.OnExit_No");
		Assert.False(Active("Exit_dlg"));
		Program.Do("MyMenu.OnExit_Yes");
		Assert.True(Engine.quit);
	}
}
