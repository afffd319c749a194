/*
 * Shows a rewarded video under its Ad_Tag after storing itself in S_AdsSetting.reward_obj.
 * RewardSuccess calls InAppHandler for "purchase" and GameManager.GiveReward for "default";
 * RewardFailure acts only for "default".
 */
using UnityEngine;

public class S_Rewardedvideo : MonoBehaviour
{
    // "default" revives the frog, "purchase" counts an ad towards unlocking a character
    public string Ad_Tag = "default";

    public void ShowRewardedVideo()
    {
        S_AdsSetting.reward_obj = this;
        S_Ads.instance.ShowRewardedVideo(Ad_Tag);
    }

    public void RewardSuccess()
    {
        if (Ad_Tag == "purchase")
        {
            InAppHandler.instance.SuccessFullyAdFinished();
        }
        else if (Ad_Tag == "default")
        {
            GameManager.instance.GiveReward();
        }
    }

    public void RewardFailure()
    {
        if (Ad_Tag == "default")
        {
            GameManager.instance.NotGiveReward();
        }
    }
}
