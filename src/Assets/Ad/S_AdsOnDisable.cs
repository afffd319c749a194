/*
 * When its GameObject is disabled, runs the ad actions picked in the inspector: a video-first
 * interstitial, and a banner show or hide, with Nill meaning no action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_AdsOnDisable : MonoBehaviour {
	
	public Interstitial_Ads Select_Ad;

	public Banner_Ad Select_Banner ;



	void OnDisable () {

		// A removead value of 1 skips everything here, including hiding the banner.
		if (PlayerPrefs.GetInt ("removead") == 1)
			return;

		if (Select_Ad == Interstitial_Ads.Show) {
			S_Ads.instance.Show_videointerstitial ();
		}

		if (Select_Banner == Banner_Ad.Show) {
			S_Ads.instance.ShowBannerAd();
		} else if (Select_Banner == Banner_Ad.Hide) {
			S_Ads.instance.HideBannerAd();
		}
	}

	void Start()
	{
		
	}
	
	// Update is called once per frame

	void Update () {
		
	}


	public enum Banner_Ad
	{
		Nill,
		Show,
		Hide
	}

	public enum Interstitial_Ads
	{
		Nill,
		Show

	}
}
