/*
 * Controls the main menu. Every time it is enabled it shows the cross-promotion panel, and it
 * hides the no-ads button once the NoAds preference reads "Yes", checking again every frame. Start
 * resets the time scale and restores the coin count and both volume sliders from saved
 * preferences. Each settings sub-dialog opens by hiding the settings panel, and its close handler
 * does not bring that panel back. Music, volume and ad calls run only when DevelopmentMode reads
 * "false", and outbound links open through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class MyMenu : MonoBehaviour
{
	[Header("Next Prefab To Active")]
	public GameObject Next;
	[Header("Coins Text")]
	public Text Coins_Text;
	[Space]


	[Header("Dialogues")]
	public GameObject Setting_dlg;
	public GameObject SoundSetting_dlg;
	public GameObject QualitySetting_dlg;
	public GameObject Exit_dlg;
	public GameObject Language_dlg;
	public GameObject CustomAdd_dlg;




	[Header("Sound Setting Sliders")]
	[Tooltip("Pass 'Music_Slider' under 'Sound_dlg'")]
	public Slider Music;
	[Tooltip("Pass 'FX_Slider' under 'Sound_dlg'")]
	public Slider SoundFX;
	[Space]




	[Header("Animators of all buttons")]
	public Animator[] Button_anim;
	public GameObject cpDlg;
	public GameObject noAdsBtn;
	void OnEnable()
    {
        if (PlayerPrefs.GetString("NoAds","No") == "Yes")
        {
			noAdsBtn.SetActive(false);
        }
		cpDlg.SetActive(true);
	}
    void Start()
	{
		Time.timeScale = 1;

		Coins_Text.text =  PlayerPrefs.GetInt("Coins").ToString();

		// The defaults 0.7 for music and 0.3 for effects apply when nothing is saved; setting
		// value raises the slider's onValueChanged event whenever the value actually changes.
		Music.value = PlayerPrefs.GetFloat("MainMenu_Volume",0.7f);

		SoundFX.value = PlayerPrefs.GetFloat("GamePlay_Volume", 0.3f); 

		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			SoundManager.Instance.StartMainMenuSound();
		}



	}

    public void Game(string url)
    {
        Application.OpenURL(url);
    }

    // Update is called once per frame
    void Update()
    {
		// Checked every frame so the button disappears as soon as the preference changes, even
		// while the menu stays open.
		if (PlayerPrefs.GetString("NoAds", "No") == "Yes")
		{

			noAdsBtn.SetActive(false);
			Debug.Log("ads Removed");

		}
	}

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleGameStudio");
    }
    public void onCpClick()
    {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegamestudio.promotedgame");

	}

    public void onCpCancel()
    {
        cpDlg.SetActive(false);
    }
	public void OnSettings()
	{
		Setting_dlg.SetActive(true);
	}
	public void OnSettings_Cross()
	{
		Setting_dlg.SetActive(false);
	}
	public void OnSoundSetting()
	{
		SoundSetting_dlg.SetActive(true);
		// Sub-dialogs replace the settings panel rather than stacking on top of it.
		Setting_dlg.SetActive(false);

	}
	public void OnSoundSetting_Cross()
	{
		SoundSetting_dlg.SetActive(false);
	}
	public void OnGraphicSetting()
	{
		QualitySetting_dlg.SetActive(true);
		Setting_dlg.SetActive(false);
	}

	public void Policy()
    {
		Application.OpenURL("https://policy.example/privacy-policy");

	}

	public void OngraphicSettings_Cross()
	{
		QualitySetting_dlg.SetActive(false);
	}

	public void OnLanguageSetting()
	{
		Language_dlg.SetActive(true);
		Setting_dlg.SetActive(false);
	}
	public void OnLanguageSettings_Cross()
	{
		Language_dlg.SetActive(false);
	}

	/// <summary>
	/// level is a quality level index for Unity's quality settings.
	/// </summary>
	public void Quality(int level)
    {
		// The one-argument overload also applies expensive changes such as anti-aliasing.
		QualitySettings.SetQualityLevel(level);
    }

	public void OnPlay()
	{
		// Hands control to the Next screen and hides this menu, so OnEnable runs again when the
		// menu is shown later.
		Next.SetActive(true);
		
		gameObject.SetActive(false);
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			AdsManager.Instance.showInterstatial();
		}
	}

	public void Rate(string url)
	{
		Application.OpenURL(url);
	}

	public void OnExit()
	{
		Exit_dlg.SetActive(true);

		if(PlayerPrefs.GetString("DevelopmentMode")=="false")
        {
			AdsManager.Instance.showInterstatial();
		}



	}
	public void OnExit_Yes()
	{
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
	public void OnExit_No()
	{
		Exit_dlg.SetActive(false);
	}

	public void OnGame(string url)
	{

		Application.OpenURL(url);

	}

	public void MainMenuVolume()
	{
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			
			// Sends the slider's current value straight to SoundManager and does not write it to
			// PlayerPrefs here.
			SoundManager.Instance.SetMainMenuVolume(Music.value);
		}
	}
	public void Facebook()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
	}

	public void GamePlayVolume()
	{
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			
			SoundManager.Instance.SetGameplayVolume(SoundFX.value);
		}
	}

	public void OnShowCustomAdd(string Link)
	{
		Application.OpenURL(Link);
	}
	public void OnHideCustomAdd()
	{
		CustomAdd_dlg.SetActive(false);
		// Closing the custom ad panel re-enables every animator listed in Button_anim.
		for (int i = 0; i < Button_anim.Length; i++)
		{
			Button_anim[i].enabled = true;
		}
	}
}
