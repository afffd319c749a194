/*
 * Thin public wrappers that UI buttons can bind to, forwarding to the ad singleton, loading scenes
 * by build index, clearing preferences and opening a URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_AdsOnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Show_staticInterstitialAd()
	{
		S_Ads.instance.Show_staticinterstitial();
	}

	public void Show_videoInterstitialAd()
	{
		S_Ads.instance.Show_videointerstitial();
	}

	public void ShowBannerAd()
	{
		S_Ads.instance.ShowBannerAd();
	}

	public void loadScene(int no)
	{
		SceneManager.LoadScene(no);
	}

	/// <summary>
	/// Erases every saved key, removead included, so ads are shown again afterwards.
	/// </summary>
	public void ClearPlayPref()
	{
		PlayerPrefs.DeleteAll();
	}

	public void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
}
