/*
 * Wraps the ad manager behind one persistent singleton that other scripts call to show or hide
 * banners, interstitials and rewarded videos. Awake and the lazy getter keep a single instance
 * across scene loads. A removead preference of 1 silences banners and interstitials, while
 * rewarded videos stay available.
 */
using UnityEngine;


public class S_Ads : MonoBehaviour
{
    public static S_Ads _instance = null;

    private bool instantiated;

    public static S_Ads instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_Ads)) as S_Ads;

                if (_instance == null)
                {
                    GameObject go = new GameObject("S_Ads");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<S_Ads>();
                }
            }

            return _instance;
        }
    }



    /// <summary>
    /// The first instance becomes the singleton and survives scene loads; a later copy, for example
    /// one from a reloaded scene, destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_Ads>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    public void ShowBannerAd()
    {
        if (PlayerPrefs.GetInt("removead") == 1)
            return;

        // S_AdsSetting returns the enum name, so only the exact texts Top and Bottom show a
        // banner.
        if (S_AdsSetting.GetBannerPosition() == "Top")
        {
            print("===top" + S_AdsSetting.GetBannerPosition());
            Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.Top);
        }

        else if (S_AdsSetting.GetBannerPosition() == "Bottom")
        {
            Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.Bottom);
            print("===bottom");
        }
    }

    public void HideBannerAd()
    {
        Tapdaq.AdManager.HideBanner();
    }

    public void Show_videointerstitial()
    {
        if (PlayerPrefs.GetInt("removead") == 1)
            return;

        // Video first, with the static interstitial as fallback; if neither is loaded for the
        // default tag, nothing is shown.
        if (Tapdaq.AdManager.IsVideoReady("default"))
        {
            Tapdaq.AdManager.ShowVideo("default");
        }
        else if (Tapdaq.AdManager.IsInterstitialReady("default"))
        {
            Tapdaq.AdManager.ShowInterstitial("default");
        }
    }

    public void Show_staticinterstitial()
    {
        if (PlayerPrefs.GetInt("removead") == 1)
            return;

        if (Tapdaq.AdManager.IsInterstitialReady("default"))
        {
            Tapdaq.AdManager.ShowInterstitial("default");
        }
        else if (Tapdaq.AdManager.IsVideoReady("default"))
        {
            Tapdaq.AdManager.ShowVideo("default");
        }
    }

    public bool is_RewardedVideoAvalaible(string str)
    {
        if (Tapdaq.AdManager.IsRewardedVideoReady(str))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool ShowRewardedVideo(string str)
    {
        if (Tapdaq.AdManager.IsRewardedVideoReady(str))
        {
            // Clearing this flag marks the purchase ad as used, and S_AdsSetting sets it again
            // when the next purchase reward ad loads. The reward outcome arrives later through its
            // validation callback.
            if (str == "purchase")
                InAppHandler.instance.isAdAvailable = false;
            Tapdaq.AdManager.ShowRewardVideo(str, null);
            return true;
        }
        else
        {
            return false;
        }
    }
}
