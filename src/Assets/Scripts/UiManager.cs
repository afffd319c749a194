/*
 * Drives the on-screen UI: score pop-ups, the stage progress bar, the main menu, the selection
 * screen, the settings toggles, and the level-complete, fail and revive dialogs. Outside code
 * calls its public methods, while Update animates the progress bar, drains the revive timer and
 * watches the back key. Init must run before the game reaches the Running, LevelComplete or Revive
 * states, because it looks up the images that Update writes to. Sound and vibration choices are
 * stored as PlayerPrefs values where 1 means muted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;

public class UiManager : MonoBehaviour 
{
    public static UiManager instance;

    public GameObject overLayerCanvas;
    public GameObject cameraCanvas;
    public GameObject ui_MainMenu;
    public GameObject ui_Gameplay;
    public GameObject dialogues;
    public GameObject closeLand;
    public GameObject selectionMenu;
    public GameObject[] perfectScorePrefabs;

    //setting menu
    public Sprite VolumeOpen;
    public Sprite VolumeMute;
    public Sprite VibrateOpen;
    public Sprite VibrateMute;
    public GameObject SettingDialogue;
    public GameObject btn_Select;
    private GameObject VolumeButton;
    private GameObject VibrateButton;

    private GameObject stageBar;
    private GameObject particle;
    public GameObject ui_Selection;

    private Image stageBarFillerImage;
    private Image reviveTimerImage;

    private Text scorePrefab;
    private Text scoreText;

    /// <summary>
    /// Target fill for the stage bar, set through LeafUpdate; Update eases the image towards it
    /// instead of jumping.
    /// </summary>
    private float stageBarFillingTarget;
    private bool isSelectionMenu = false;

    /// <summary>
    /// settingTemp tracks whether the settings sub-buttons are expanded. The other two mirror the
    /// soundeffect and vibrate preferences, with 1 meaning muted.
    /// </summary>
    private int settingTemp = 0;
    private int volumeTemp = 0;
    private int vibrateTemp = 0;
    void Awake()
    {
       // systemMemorySize is reported in megabytes, so devices with more than 2050 MB get quality
       // level 5 and the rest get level 0.
       if(SystemInfo.systemMemorySize > 2050)
       {
           QualitySettings.SetQualityLevel(5);
       }
       else
       {
           QualitySettings.SetQualityLevel(0);
       }

       // The most recently woken instance becomes the shared one that other scripts reach through
       // instance.
       instance = this;
    }

    public void Init()
    {
        SetStates();
    }

    //set states in the start
    private void SetStates()
    {
        //part of the game score
        scoreText = ui_Gameplay.transform.Find("Score").GetComponent<Text>();

        scoreText.text = "" + ScoreManager.instance.Score;

        //part of the stagebar
        stageBar = ui_Gameplay.transform.Find("stageBar").gameObject;

        stageBarFillerImage = stageBar.transform.Find("filler").GetComponent<Image>();

        // stageNo is shown one higher. With stageNo 4, the menu and the left label read 5, and the
        // right label reads 6 after the second increment.
        int levelNoLevelComplete = LevelManager.instance.stageNo;

        levelNoLevelComplete++;

        //score and the diamond update in mainmenu
        ui_MainMenu.transform.Find("bestScore/bestScore").GetComponent<Text>().text = "" + ScoreManager.instance.BestScore.ToString("N0");

        cameraCanvas.transform.Find("diamond/diamond").GetComponent<Text>().text = "" + ScoreManager.instance.TotalGems.ToString("N0");

        ui_MainMenu.transform.Find("levelno").GetComponent<Text>().text = "关卡 " + levelNoLevelComplete;

        stageBar.transform.Find("prevBg/prev").GetComponent<Text>().text = "" + levelNoLevelComplete;

        levelNoLevelComplete++;

        stageBar.transform.Find("nextBg/next").GetComponent<Text>().text = "" + levelNoLevelComplete;

        stageBarFillerImage.fillAmount = 0;
        stageBarFillingTarget = 0;

        // Both prefabs are loaded from Resources once here, then instantiated per event in
        // ScoreUpdate and LevelComplete.
        scorePrefab = Resources.Load("ScorePrefab/scorePrefab", typeof(Text)) as Text;
        particle = Resources.Load("UiParticlesCamera",typeof(GameObject)) as GameObject;

        VibrateButton = SettingDialogue.transform.Find("btn_Vibrate").gameObject;
        VolumeButton = SettingDialogue.transform.Find("btn_Volume").gameObject;
        // The toggle states are seeded from saved preferences. A missing key reads as 0, so sound
        // and vibration start on.
        volumeTemp = PlayerPrefs.GetInt("soundeffect");
        vibrateTemp = PlayerPrefs.GetInt("vibrate");
        reviveTimerImage = dialogues.transform.Find("Revive/btn_Revive/filler").GetComponent<Image>();
        btn_Select = ui_Selection.transform.Find("btn_Select").gameObject;

        //ui selection diamond update
        ui_Selection.transform.Find("diamond/diamond").GetComponent<Text>().text = "" + ScoreManager.instance.TotalGems.ToString("N0");

        //if the game is just in Startedstate
        if (GameManager.instance.gameScene == 1 ||GameManager.instance.gameScene == 2)
        {
            // For gameScene 1 or 2, the menu's logo, level number and best score are hidden and
            // the gameplay HUD is shown at once.
            ui_MainMenu.transform.Find("logo").gameObject.SetActive(false);
            ui_MainMenu.transform.Find("levelno").gameObject.SetActive(false);
            ui_MainMenu.transform.Find("bestScore").gameObject.SetActive(false);
            ui_Gameplay.SetActive(true);
        }

        //if the game is bonuslevel
        if (GameManager.instance.isBonusLevel)
        {
            ui_Gameplay.transform.Find("bonusLevelText").gameObject.SetActive(true);
        }

        //if the game is bosslevel
        if (GameManager.instance.isBossLevel)
        {
            ui_Gameplay.transform.Find("bossLevelText").gameObject.SetActive(true);
        }
            isSelectionMenu = false;
    }

    void Update()
    {
        //update stagebar filler image update when level isnt failed
        if (GameManager.instance.gameStates == GameManager.GameStates.Running || GameManager.instance.gameStates == GameManager.GameStates.LevelComplete)
        {
            // Frame-rate scaled easing: with fill 0, target 1 and deltaTime 0.02, the bar moves to
            // 0.1, then 0.19, closing a tenth of the remaining gap on each such frame.
            stageBarFillerImage.fillAmount = Mathf.Lerp(stageBarFillerImage.fillAmount, stageBarFillingTarget, Time.deltaTime * 5);
        }

        //update revivee timer
        if (GameManager.instance.gameStates == GameManager.GameStates.Revive)
        {
            // The timer drains a fixed 0.005 per frame, so a full bar empties after 200 frames,
            // about 3.3 seconds at 60 fps. The revive button is then hidden and the game ends with
            // no delay.
            reviveTimerImage.fillAmount -= 0.005f;
            if(reviveTimerImage.fillAmount <= 0)
            {
                dialogues.transform.Find("Revive/btn_Revive").gameObject.SetActive(false);
                GameManager.instance.GameOver(0.0f);
            }
        }

        //stop this selectionMenu if the back button is pressed
        if(isSelectionMenu == true)
        {
            // The flag is cleared before calling back, so holding the key triggers OnSelectionBack
            // only once per visit to the selection menu.
            if (Input.GetKey(KeyCode.Escape))
            {
                isSelectionMenu = false;
                OnSelectionBack();
            }
        }
    }

    //scoreUpdate
    public void ScoreUpdate(int score,Vector3 position,string type,int combo)
    {
        // Each pop-up is placed at the screen position of the scoring point inside the overlay
        // canvas and is removed after a second, together with its particle object.
        Text proScoreUp = Instantiate(scorePrefab, Camera.main.WorldToScreenPoint(position), Quaternion.identity, overLayerCanvas.transform);
        GameObject proparticle = Instantiate(particle);

        switch (type)
        {
            // Simple hits only punch the pop-up; their particle object is created, but none of its
            // children are activated.
            case "simple":
                proScoreUp.text = "+" + score;

                iTween.PunchScale(proScoreUp.gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f,
                            "EaseType", iTween.EaseType.spring));

                AudioManager.instance.Sound_gamePlay(9, true);
                AudioManager.instance.Vibrate(UIFeedbackType.ImpactMedium);
                AudioManager.instance.Vibrate(HapticTypes.MediumImpact);
                break;

            case "special":
                // A combo of 3 flashes the power screen, and while a power-up is active it is then
                // drawn with the combo 2 visuals. combo indexes perfectScorePrefabs and names the
                // particle child to enable, so it must stay within the array and match a child
                // name.
                if(combo == 3)
                    PowerScreen();
                if(GameManager.instance.isPowerUp == true && combo == 3)
                {
                    combo = 2;
                }
                proScoreUp.text = "+" + score;

                //perfect string hand
                GameObject perfectScoreUp = Instantiate(perfectScorePrefabs[combo],GameObject.Find("CanvasOverLayer").transform);
                perfectScoreUp.GetComponent<itwana>().Location = GameObject.Find("CanvasOverLayer").transform.Find("perfectLocation").gameObject;
                perfectScoreUp.SetActive(true);

                proparticle.transform.Find("" + combo).gameObject.SetActive(true);

                Destroy(perfectScoreUp, 1.0f);
                Destroy(proparticle, 2.0f);
                AudioManager.instance.Vibrate(UIFeedbackType.ImpactHeavy);
                AudioManager.instance.Vibrate(HapticTypes.HeavyImpact);
                AudioManager.instance.Sound_gamePlay(9, true);
                break;
        }

        //score update
        scoreText.text =  "" + ScoreManager.instance.Score.ToString("N0");

        // The HUD total was just rewritten from ScoreManager for every type, in grouped N0 format
        // such as 12,345, and is punched here.
        iTween.PunchScale(scoreText.gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f,
                       "EaseType", iTween.EaseType.spring));

        Destroy(proScoreUp.gameObject, 1.0f);
        Destroy(proparticle, 1.0f);
    }

    public void GemUpdate()
    {
        cameraCanvas.transform.Find("diamond/diamond").GetComponent<Text>().text = "" + ScoreManager.instance.TotalGems.ToString("N0");
        ui_Selection.transform.Find("diamond/diamond").GetComponent<Text>().text = "" + ScoreManager.instance.TotalGems.ToString("N0");
    }

    /// <summary>
    /// Only sets the target; Update animates the bar towards it while the game is running or
    /// complete.
    /// </summary>
    public void LeafUpdate(float target)
    {
        stageBarFillingTarget = target;
    }

    /// <summary>
    /// Plays the completion effect at once and shows the result dialog after 1.5 seconds through
    /// timescalewaitLC. The level label and score HUD are hidden.
    /// </summary>
    public void LevelComplete()
    {
        AudioManager.instance.Sound_gamePlay(2);

        GameObject proparticle = Instantiate(particle);

        proparticle.transform.Find("LevelComplete").gameObject.SetActive(true);
        StartCoroutine(timescalewaitLC());

        if (GameManager.instance.isBonusLevel)
        {
            ui_Gameplay.transform.Find("bonusLevelText").gameObject.SetActive(false);
        }

        //if the game is bosslevel
        if (GameManager.instance.isBossLevel)
        {
            ui_Gameplay.transform.Find("bossLevelText").gameObject.SetActive(false);
        }

        scoreText.gameObject.SetActive(false);
    }

    public void GameOver(float delay)
    {
        // The coroutine runs only up to its first yield here, so the hide steps below finish
        // before it shows the fail dialog, even with a zero delay.
        StartCoroutine(timescalewaitGO(delay));
        dialogues.gameObject.SetActive(false);
        dialogues.transform.Find("Revive").gameObject.SetActive(false);

        dialogues.transform.Find("Revive/btn_NoThanks").gameObject.SetActive(false);

        if (GameManager.instance.isBonusLevel)
        {
            ui_Gameplay.transform.Find("bonusLevelText").gameObject.SetActive(false);
        }

        //if the game is bosslevel
        if (GameManager.instance.isBossLevel)
        {
            ui_Gameplay.transform.Find("bossLevelText").gameObject.SetActive(false);
        }
    }

    public void Revive()
    {
        // Refills the timer that Update drains; the No Thanks button appears only after 0.1
        // seconds, through timescalewaitR.
        reviveTimerImage.fillAmount = 1;
        dialogues.gameObject.SetActive(true);
        dialogues.transform.Find("Revive").gameObject.SetActive(true);

        StartCoroutine(timescalewaitR());
    }

    IEnumerator timescalewaitLC()
    {
        yield return new WaitForSeconds(1.5f);

        reviveTimerImage.fillAmount = 1;
        dialogues.gameObject.SetActive(true);
        dialogues.transform.Find("LevelComplete").gameObject.SetActive(true);

        dialogues.transform.Find("LevelComplete/score/score").GetComponent<Text>().text = "" + ScoreManager.instance.Score;

        // The new-best badge depends on ScoreManager having set isNewBestScore by the time the
        // delay ends.
        if (ScoreManager.instance.isNewBestScore == true)
        {
            dialogues.transform.Find("LevelComplete/newBestScore").gameObject.SetActive(true);
        }

    }
    IEnumerator timescalewaitGO(float delay)
    {
        yield return new WaitForSeconds(delay);
        dialogues.gameObject.SetActive(true);
        dialogues.transform.Find("LevelFail").gameObject.SetActive(true);
        dialogues.transform.Find("LevelFail/score/score").GetComponent<Text>().text = "" + ScoreManager.instance.Score;

        if (ScoreManager.instance.isNewBestScore == true)
        {
            dialogues.transform.Find("LevelFail/newBestScore").gameObject.SetActive(true);
        }
    }

    IEnumerator timescalewaitR()
    {
        yield return new WaitForSeconds(0.1f);
        dialogues.transform.Find("Revive/btn_NoThanks").gameObject.SetActive(true);
    }

    public void RescueMsg(Vector3 position)
    {
        // Lifts the message 500 pixels above the world point's screen position; it disappears
        // after one second.
        Vector3 positions = Camera.main.WorldToScreenPoint(position) + new Vector3(0, 500, 0);

        GameObject obj = Instantiate(closeLand,positions,Quaternion.identity,overLayerCanvas.transform);

        Destroy(obj, 1.0f);
    }

    /////////////////////////////btn///////////////////////////////////////////////
    public void _OnPlay()
    {
        ui_MainMenu.SetActive(false);
        ui_Gameplay.SetActive(true);
    }

    public void OnSetting()
    {
        // Alternates between expanding and collapsing the two sub-buttons. The staggered 0.4 and
        // 0.5 second tweens make them open and close one after the other.
        if(settingTemp == 0)
        {
            settingTemp = 1;

            VolumeButton.SetActive(true);
            VibrateButton.SetActive(true);
            iTween.ScaleTo(VolumeButton, iTween.Hash("x", 1, "y",1,"time", 0.4f,
                       "EaseType", iTween.EaseType.linear));

            iTween.ScaleTo(VibrateButton, iTween.Hash("x", 1, "y",1,"time", 0.5f,
                        "EaseType", iTween.EaseType.linear));
        }
        else
        {
            settingTemp = 0;
            iTween.ScaleTo(VolumeButton, iTween.Hash("x", 0,"y",0, "time", 0.5f,
                       "EaseType", iTween.EaseType.linear));

            iTween.ScaleTo(VibrateButton, iTween.Hash("x", 0,"y",0, "time", 0.4f,
                        "EaseType", iTween.EaseType.linear));
        }

        // The sprites are refreshed from the saved values on every press, so the icons match even
        // if the preferences changed elsewhere.
        if(PlayerPrefs.GetInt("soundeffect") == 1)
        {
            VolumeButton.GetComponent<Image>().sprite = VolumeMute;
        }
        else
        {
            VolumeButton.GetComponent<Image>().sprite = VolumeOpen;
        }
        if(PlayerPrefs.GetInt("vibrate") == 1)
        {
            VibrateButton.GetComponent<Image>().sprite = VibrateMute;
        }
        else
        {
            VibrateButton.GetComponent<Image>().sprite = VibrateOpen;
        }
    }

    public void OnVolume()
    {
        // Flips the cached state, updates the icon and saves the result: 1 is stored for muted and
        // 0 for sound on.
        if(volumeTemp == 0)
        {
            volumeTemp = 1;
            VolumeButton.GetComponent<Image>().sprite = VolumeMute;
            PlayerPrefs.SetInt("soundeffect",1);
        }
        else
        {
            volumeTemp = 0;
            VolumeButton.GetComponent<Image>().sprite = VolumeOpen;
            PlayerPrefs.SetInt("soundeffect",0);
        }
    }

    public void OnVibrate()
    {
        // Same scheme as OnVolume, applied to the vibrate key.
        if (vibrateTemp == 0)
        {
            vibrateTemp = 1;
            VibrateButton.GetComponent<Image>().sprite = VibrateMute;
            PlayerPrefs.SetInt("vibrate",1);
        }
        else
        {
            vibrateTemp = 0;
            VibrateButton.GetComponent<Image>().sprite = VibrateOpen;
            PlayerPrefs.SetInt("vibrate",0);
        }
    }

    /// <summary>
    /// Closes the fail and revive dialogs and refills the revive timer, so a later revive starts
    /// full.
    /// </summary>
    public void GiveReward()
    {
        dialogues.gameObject.SetActive(false);
        dialogues.transform.Find("LevelFail").gameObject.SetActive(false);

        dialogues.transform.Find("Revive").gameObject.SetActive(false);
        dialogues.transform.Find("Revive/btn_NoThanks").gameObject.SetActive(false);

        reviveTimerImage.fillAmount = 1;
    }

    //selection manager
    public void OnSelection()
    {
        selectionMenu.SetActive(true);
        // Switches from the main camera to the selection camera and sets the flag that lets Update
        // handle the back key.
        CameraManager.instance.mainCamera.gameObject.SetActive(false);
        CameraManager.instance.selectionCamera.gameObject.SetActive(true);
        ui_MainMenu.SetActive(false);
        ui_Selection.SetActive(true);//ui
        isSelectionMenu = true;
    }

    public void OnSelectionBack()
    {
        GameManager.instance._OnSelectionBack();
    }

    //power_screen
    public void PowerScreen()
    {
        // Turning the fade object off and then on in one call makes Unity run its enable logic
        // again, restarting the flash even if it is already showing.
        ui_Gameplay.transform.Find("whiteFade").gameObject.SetActive(false);
        ui_Gameplay.transform.Find("whiteFade").gameObject.SetActive(true);
    }
}
