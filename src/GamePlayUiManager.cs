/*
 * Runs the in-game dialogs and the ways out of a level. The level-complete, level-failed, time-up
 * and pause dialogs all set Unity's time scale to 0 and stop the TimeScript timer before showing
 * their panel, and only OnResume restores both. Scene changes go through the LevelLoaderGamePlay
 * on the same GameObject, which is fetched in Awake so it is ready before any button handler runs.
 * Button and music sounds play only when the DevelopmentMode preference reads "false", except in
 * onRestart and OnResume, which play the button sound unconditionally.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayUiManager : MonoBehaviour
{

	public GameObject pauseDlg;
	public GameObject levelCompleteDlg;
	public GameObject levelFailedDlg;
	public GameObject timeUpDlg;
	public GameObject rewardedNotAvailableDlg;
	

	LevelLoaderGamePlay levelLoader;
	/// <summary>
	/// Assigned in Start rather than Awake, so scripts that read it during their own Awake still
	/// find no instance.
	/// </summary>
	public static GamePlayUiManager Instance { get; set; }
	void Awake()
    {
		levelLoader = GetComponent<LevelLoaderGamePlay>();

	}


	
	void Start()
    {
		Instance = this;
		// Time.timeScale is global and carries across scene loads, so a dialog from the previous
		// scene that set it to 0 would otherwise leave this scene frozen.
		Time.timeScale = 1;
		TimeScript.Instance.SetTime(100);
		
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			SoundManager.Instance.StopMainMenuSound();
			SoundManager.Instance.StartGamePlaySound();
		}
	}

    // Update is called once per frame
    void Update()
    {
        
    }

	public void LevelCompleteDlg()
    {
		Time.timeScale = 0;
		TimeScript.Instance.StopTime();
		levelCompleteDlg.SetActive(true);
	}
	public void LevelFailedDlg()
	{
		Time.timeScale = 0;
		TimeScript.Instance.StopTime();
		
		levelFailedDlg.SetActive(true);
	}
	public void TimeUpDlg()
	{
		Time.timeScale = 0;
		TimeScript.Instance.StopTime();
		timeUpDlg.SetActive(true);
	}
	public void PauseDlg()
	{
		Time.timeScale = 0;
		TimeScript.Instance.StopTime();
		pauseDlg.SetActive(true);
	}

	
	public void OnPause()
	{
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			SoundManager.Instance.ButtonSound();
		}

		PauseDlg();
	}
	public void onHome()
	{
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			SoundManager.Instance.ButtonSound();
			SoundManager.Instance.StopGamePlaySound();
		}

		levelLoader.LoadScene("MainMenu");
	}
	public void onRestart()
	{
		SoundManager.Instance.ButtonSound();
		levelLoader.LoadScene("GamePlay");
	}

	public void onNext()
	{
		if (PlayerPrefs.GetString("DevelopmentMode") == "false")
		{
			SoundManager.Instance.ButtonSound();
		}

		levelLoader.LoadScene("GamePlay");
	}


	public void OnResume()
	{
		SoundManager.Instance.ButtonSound();
		// Undoes PauseDlg: time scale back to 1, panel hidden, timer restarted.
		Time.timeScale = 1;
		pauseDlg.SetActive(false);
		TimeScript.Instance.StartTime();
	}
	public void onWatchVideo()
	{
		// A false result from showRewardedVideo opens a notice panel instead of the ad.
		if (!AdsManager.Instance.showRewardedVideo())
		{
			rewardedNotAvailableDlg.SetActive(true);
		}
	}
	
}
