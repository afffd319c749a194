/*
 * Drives the skin selection screen. Every frame it reads the SelectionObjectScript under the slide
 * shown by sliderMenu and switches the gem-unlock dialogue, the watch-ad dialogue and the select
 * button to match its lock state and unlock type. Button handlers then pay gems through
 * ScoreManager, count watched ads, or store the chosen frog number in PlayerPrefs. When a payment
 * is refused they play error haptics, a camera shake and a sound.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using EZCameraShake;

public class InAppHandler : MonoBehaviour
{
    public static InAppHandler instance;

    [Header("UI Logic")]
    public GameObject unlockDialogue;
    public GameObject watchAdDialogue;
    [SerializeField] Image adBarFillerImage;
    [SerializeField] int unlockingPrice;
    [SerializeField] Text priceText;
    [SerializeField] Text remaingAdsNumberText;
    [SerializeField] Button watchAdButton;

    public SliderMenu sliderMenu;
    public SelectionObjectScript currentSelectionObjectScript;

    public bool isAdAvailable;

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        // Init replaces any serialized references by finding these children by path, so the
        // dialogue hierarchies must keep these names.
        priceText = unlockDialogue.transform.Find("unlockButton/price").GetComponent<Text>();
        adBarFillerImage = watchAdDialogue.transform.Find("watchAdBar/filler").GetComponent<Image>();
        remaingAdsNumberText = watchAdDialogue.transform.Find("remaingAdsNumber").GetComponent<Text>();
        watchAdButton = watchAdDialogue.transform.Find("watchAdButton").GetComponent<Button>();
    }

    void Update()
    {
        // Expects the active slide's first child to hold the script; a slide without one yields
        // null and leaves the UI untouched.
        currentSelectionObjectScript = sliderMenu.SlidesContent.transform.GetChild(sliderMenu.ActiveSiblingIndex).GetChild(0).GetComponent<SelectionObjectScript>();
        //card set edilmemise bununla uğraşmaya gerek kalmasın


        //ui'daki butonları açıp kapatan update fonksiyonu
        if (currentSelectionObjectScript != null)
        {

            // lockStatus 0 shows the dialogue for the unlock type; any other value hides both.
            if (currentSelectionObjectScript.lockStatus == 0)
            {
                if (currentSelectionObjectScript.selectionType == SelectionObjectScript.SelectionType.gems)
                {
                    SetLockedStates_Gems();
                    unlockDialogue.SetActive(true);
                    watchAdDialogue.SetActive(false);
                }
                else if (currentSelectionObjectScript.selectionType == SelectionObjectScript.SelectionType.videoAds)
                {
                    SetLockedStates_WatchAd();
                    unlockDialogue.SetActive(false);
                    watchAdDialogue.SetActive(true);
                }
            }
            else
            {
                unlockDialogue.SetActive(false);
                watchAdDialogue.SetActive(false);
            }

            // Select appears only for lockStatus 1 when the slide is not the frog already chosen.
            if (currentSelectionObjectScript.lockStatus == 1 && currentSelectionObjectScript.GetSelectableObjectNumber() != GameManager.instance.currentFrogNumber)
            {
                UiManager.instance.btn_Select.SetActive(true);
            }
            else
            {
                UiManager.instance.btn_Select.SetActive(false);
            }
                

        }
    }

    void SetLockedStates_Gems()
    {
        unlockingPrice = currentSelectionObjectScript.priceToUnlock;
        // N0 adds group separators and no decimals, so 1500 shows as x1,500 under an English
        // culture.
        priceText.text = "x" + unlockingPrice.ToString("N0");

    }

    void SetLockedStates_WatchAd()
    {
        // With four ads required and one watched, the text reads 3/4.
        int remaingAds = currentSelectionObjectScript.howManyAdsToUnlock - currentSelectionObjectScript.adsWatched;
        remaingAdsNumberText.text = remaingAds + "/" + currentSelectionObjectScript.howManyAdsToUnlock;
        // Each watched ad fills a quarter of the bar, so four ads fill it; two give 0.5.
        adBarFillerImage.fillAmount = (currentSelectionObjectScript.adsWatched) * 0.25f;

        if (isAdAvailable)
        {
            watchAdButton.interactable = true;
            watchAdButton.transform.Find("lock").gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.interactable = true;
            watchAdButton.transform.Find("lock").gameObject.SetActive(false);

        }
    }

    public void SuccessFullyAdFinished()
    {
        currentSelectionObjectScript.AdWatched();
    }

    public void SuccessFullyPaid()
    {
        // The object unlocks only when ScoreManager.PricePaid returns true; otherwise the refusal
        // feedback plays.
        if (ScoreManager.instance.PricePaid(currentSelectionObjectScript.priceToUnlock))
        {
            currentSelectionObjectScript.PricePaid();
            UiManager.instance.GemUpdate();
            AudioManager.instance.Sound_gamePlay(14);
        }
        else
        {
            NotAllowedUnlocking();
        }


    }

    public void SelectCharacter()
    {
        GameManager.instance.currentFrogNumber = currentSelectionObjectScript.GetSelectableObjectNumber();
        // Saved under frog, which GameManager.Init reads back on the next load.
        PlayerPrefs.SetInt("frog", GameManager.instance.currentFrogNumber);

    }

    public void NotAllowedUnlocking()
    {
        AudioManager.instance.Vibrate(UIFeedbackType.Error);
        AudioManager.instance.Vibrate(HapticTypes.Warning);
        CameraManager.instance.CameraShakeMethod(CameraManager.CameraType.selection, 2f, 2f, 1, 1, new Vector3(.1f, .3f, 0), new Vector3(.3f, 1, 0));
        AudioManager.instance.Sound_gamePlay(15);
    }

}
