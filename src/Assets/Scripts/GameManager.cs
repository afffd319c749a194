/*
 * Owns game state and starts every other manager. Start moves the state from Loading through Init
 * and analytics setup to Ready, and _OnPlay switches to Running and fires the first launch.
 * Level-complete, game-over and revive calls set their state and forward to the UI and level
 * managers. Scene reloads pass an intent through the Load preference, which Init reads into
 * gameScene and then clears.
 */
using GameAnalyticsSDK;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameStates gameStates;

    public bool isPowerUp;
    public bool isBonusLevel;
    public bool isBossLevel;

    public int gameScene;

    public int currentFrogNumber;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gameStates = GameStates.Loading;

        Init();

        GameAnalytics.Initialize();

        gameStates = GameStates.Ready;
    }

    void Init()
    {
        gameScene = PlayerPrefs.GetInt("Load");
        isPowerUp = isBonusLevel = isBossLevel = false;
        // Clearing right after reading means the value applies to one load only: Restart and
        // _OnSelectionBack write 1, _OnNext writes 2, and a plain launch reads 0.
        PlayerPrefs.SetInt("Load", 0);        
        currentFrogNumber = PlayerPrefs.GetInt("frog");

        // Manager order is fixed here; each Init runs after its Awake has set the static instance,
        // since scene Awake calls finish before any Start.
        LevelManager.instance.Init();
        LevelDesigner.instance.Init();
        ScoreManager.instance.Init();
        SkinManager.instance.Init();
        PlayerMovement.instance.Init();
        UiManager.instance.Init();
        InAppHandler.instance.Init();
        PopulationController.instance.Init();
        CameraManager.instance.Init();
    }

    public void ScoreUpdate(int score, Vector3 position, string type, int combo)
    {
        ScoreManager.instance.ScoreUpdate(score);
        UiManager.instance.ScoreUpdate(score, position, type, combo);
    }

    public void GemUpdate(int gem)
    {
        ScoreManager.instance.GemUpdate(gem);
    }

    public void LeafUpdate(int leaf)
    {
        LevelManager.instance.LeafUpdate(leaf);
    }

    public void LevelComplete()
    {
        gameStates = GameStates.LevelComplete;
        LevelManager.instance.LevelComplete();
        UiManager.instance.LevelComplete();

        GameAnalytic("Game_Complete");
    }

    public void GameOver(float delay)
    {
        gameStates = GameStates.GameOver;
        UiManager.instance.GameOver(delay);

        GameAnalytic("Game_Fail");
    }

    public void Revive()
    {
        // Revive is left by GiveReward, which returns to Running, or by NotGiveReward, which ends
        // the game.
        gameStates = GameStates.Revive;
        UiManager.instance.Revive();
    }

    public void Restart()
    {
        PlayerPrefs.SetInt("Load", 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }

    public void _OnNext()
    {
        PlayerPrefs.SetInt("Load", 2);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }

    public void _OnPlay()
    {
        GameAnalytic("Game_Start");
        PlayerPrefs.SetInt("Load", 0);
        gameStates = GameStates.Running;
        UiManager.instance._OnPlay();
        // The first launch happens straight from the Play button, so BallLauncher's tap check is
        // not involved for it.
        BallLauncher.instance.Launch();
    }

    public void _OnSelectionBack()
    {
        PlayerPrefs.SetInt("Load", 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }

    public void GiveReward()
    {
        UiManager.instance.GiveReward();
        PlayerMovement.instance.GiveReward();
        gameStates = GameStates.Running;
    }

    public void NotGiveReward()
    {
        // Resets the sped-up time scale that launches set, before showing game over with no delay.
        Time.timeScale = 1;
        GameOver(0);
    }

    public enum GameStates
    {
        Loading = 0,
        Ready = 1,
        Running = 2,
        Revive = 3,
        LevelComplete = 4,
        GameOver = 5,
    }

    public void GameAnalytic(string type)
    {
        switch (type)
        {
            case "Game_Start":
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Game_Start");
                break;

            case "Game_Fail":

                // Stage numbers are sent one-based: stageNo 0 reports as 1.
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Game_Fail", LevelManager.instance.stageNo+1);
                break;

            case "Game_Complete":
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"Game_Complete", LevelManager.instance.stageNo+1);
                break;
        }
    }



}
