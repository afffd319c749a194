/*
 * Configures and starts the ad SDK once per run and routes its callbacks. OnEnable writes the
 * credentials and subscribes the handlers, Start initialises the SDK, and the config-loaded
 * callback then requests each ad type. Reward validation is passed to the static reward_obj, and
 * the inspector banner position reaches S_Ads through a static copy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class S_AdsSetting : MonoBehaviour {

	static bool init;

	private static bool Setting_Instant;

	public static S_Rewardedvideo reward_obj = null;

	public string App_ID = "YOUR_TAPDAQ_APP_ID";

	public string Client_Key = "YOUR_TAPDAQ_CLIENT_KEY";

	public Banner_Pos Banner_Position ;

	private static Banner_Pos Ban_Pos;

	private static bool Is_R_VideoAvailable;

	public enum Banner_Pos{
		Top,Bottom
	}

	// Use this for initialization
	void Start () {

		Ban_Pos = Banner_Position;

        // This static guard lets only the first instance to start initialise the SDK and be kept
        // across scenes. Every instance's Start still overwrites Ban_Pos above.
        if (!Setting_Instant)
        {
            print("ads init");
            Tapdaq.AdManager.InitWithConsent(Tapdaq.TDStatus.NotRequired);

            Setting_Instant = true;

            DontDestroyOnLoad(this);
        }
    }

	void OnEnable(){

		// OnEnable runs before Start, so the credentials and handlers are in place before
		// initialisation. The static flag stops repeated enables from subscribing the handlers
		// twice.
		if (!init) {

			init = true;

			Tapdaq.TDSettings.getInstance().android_applicationID = App_ID;

			Tapdaq.TDSettings.getInstance().android_clientKey = Client_Key;

			Tapdaq.TDSettings.getInstance().autoReloadAds = true;
			
			Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;

			Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;

			Tapdaq.TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;

			Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		Tapdaq.AdManager.OnApplicationPause (pauseStatus);
	}

	void OnTapdaqConfigLoaded()
	{
		// Banner and interstitial requests are skipped once ads are removed, but both rewarded
		// tags still load.
		if (PlayerPrefs.GetInt ("removead") != 1) {
			Tapdaq.AdManager.LoadInterstitial ("default");

			Tapdaq.AdManager.LoadVideo ("default");

			Tapdaq.AdManager.RequestBanner (Tapdaq.TDMBannerSize.Standard);
		}
		Tapdaq.AdManager.LoadRewardedVideo ("default");

		Tapdaq.AdManager.LoadRewardedVideo ("purchase");

		print ("Ad Config Loaded");
	}

	public static string GetBannerPosition()
	{
		if (Ban_Pos == Banner_Pos.Top) {
			return Ban_Pos.ToString ();
		}
		if (Ban_Pos == Banner_Pos.Bottom) {
			return Ban_Pos.ToString ();

		} else {
			return "";
		}
	}

	void OnAdAvailable(Tapdaq.TDAdEvent e)
	{
		print("ad ready: "+e.adType+"   tag"+e.tag);

		if (e.adType == "REWARD_AD" && e.tag == "purchase") {
			InAppHandler.instance.isAdAvailable = true;
		}

		// A banner is shown as soon as one becomes available, going through S_Ads so the removead
		// check and the position still apply.
		if(e.adType == "BANNER")
		{
			S_Ads.instance.ShowBannerAd();
		}
	}

	void OnTapdaqConfigFailToLoad(Tapdaq.TDAdError error)
	{
		print ("failed to init"+error.message);
	}

	void OnRewardVideoValidated(Tapdaq.TDVideoReward videoReward)
	{
		if (videoReward.RewardValid) {

			if (reward_obj != null) {
				reward_obj.RewardSuccess();
			}

		} else {
			print ("Reward is Invalid");
			if (reward_obj != null) {
				reward_obj.RewardFailure();
			}
		}
	}
}
