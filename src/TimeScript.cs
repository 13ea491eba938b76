using UnityEngine;

/// <summary>
/// Level timer: counts the seconds left down and opens the time-up dialog at zero.
/// </summary>
public class TimeScript : MonoBehaviour
{
	public static TimeScript Instance { get; set; }

	float timeLeft;
	bool running;

	void Awake()
	{
		Instance = this;
	}

	public void SetTime(float seconds)
	{
		timeLeft = seconds;
		running = true;
	}

	public void StopTime()
	{
		running = false;
	}

	/// <summary>
	/// Goes on from the seconds left when the timer was stopped.
	/// </summary>
	public void StartTime()
	{
		running = true;
	}

	void Update()
	{
		if (running)
		{
			timeLeft -= Time.deltaTime;
			// TimeUpDlg stops the timer, so the dialog opens once.
			if (timeLeft <= 0)
			{
				GamePlayUiManager.Instance.TimeUpDlg();
			}
		}
	}
}
