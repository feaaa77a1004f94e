// Stand-in for the ad service (video and interstitial ads), which is not rebuilt here: it only
// logs what it would show.
using UnityEngine;

public class Ads : MonoBehaviour
{
	public virtual void ShowVideo()
	{
		Debug.Log("Ads: video ad shown");
	}

	public virtual void ShowInterstitial()
	{
		Debug.Log("Ads: interstitial ad shown");
	}
}
