// Stand-in for the game's ad service: there is no ad network here, so no ad is ever served.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance { get; } = new AdsManager();

	public void showInterstatial()
	{
		Debug.Log("interstitial requested; no ad network, none served");
	}

	/// <summary>
	/// Returns whether a rewarded video was shown; with no ad network there is never one.
	/// </summary>
	public bool showRewardedVideo()
	{
		Debug.Log("rewarded video requested; none available");
		return false;
	}
}
