using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// What a player does in the game, played as a player would.
public class GameTests
{
    [Fact]
    public void StartLaysOutTheSavedStageAndShowsTheMenu()
    {
        // For stage 1 the menu reads "关卡 2", and the stage bar shows 2 and 3.
        string output = Play.Start("stageNo=1", "bestScore=7", "totalGems=4", "Player1=2");

        Assert.Equal(8, LevelDesigner.instance.allleafs.transform.childCount);
        Assert.Equal(0f, Play.Leaf(0).position.y);
        Assert.Equal(1, Play.Leaf(0).Find("realLeaf/Ring").GetComponent<ParticleSystem>().plays);
        Assert.Contains("sound: sound13", output);
        Assert.Equal("7", Play.Text("ui_MainMenu/bestScore/bestScore"));
        Assert.Equal("关卡 2", Play.Text("ui_MainMenu/levelno"));
        Assert.Equal("4", GameObject.Find("CanvasCamera").transform.Find("diamond/diamond").GetComponent<Text>().text);
        Assert.Equal("2", Play.Text("ui_Gameplay/stageBar/prevBg/prev"));
        Assert.Equal("3", Play.Text("ui_Gameplay/stageBar/nextBg/next"));
        // Stage 1 paints the water with colour type 1.
        Assert.Equal(SkinManager.instance.waterColorTypes[1].color0, SkinManager.instance.waterMaterial.colors["_Color0"]);
        // The crowd size follows the saved Player counts: 2 for Player1=2, and 30 for Player0=20
        // with Player1=11.
        Assert.Equal(2, GameObject.Find("Population").transform.childCount);
        Assert.Contains("analytics: initialized", output);
        // Later tests rely on a rewarded video being loaded from the start.
        Assert.True(Tapdaq.AdManager.IsRewardedVideoReady("default"));

        Play.Start("Player0=20", "Player1=11");
        Assert.Equal(30, GameObject.Find("Population").transform.childCount);
    }

    [Fact]
    public void PlayShowsTheGameplayAndMakesTheFirstJump()
    {
        Play.Start();
        // Clicking Play already launches the frog onto leaf 0.
        string output = Play.Do("click btn_Play");

        Assert.False(Play.Shown("ui_MainMenu"));
        Assert.True(Play.Shown("ui_Gameplay/Score"));
        Assert.Equal(GameManager.GameStates.Running, GameManager.instance.gameStates);
        Assert.Contains("analytics: Start Game_Start", output);
        Assert.Contains("banner shown: Bottom", output);
        Assert.True(PlayerMovement.instance.isPlayerMoving);
    }

    [Fact]
    public void ATapInTheLowerHalfJumpsAndOtherTapsDoNothing()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        Play.Do("wait 1");
        Vector3 standing = Play.Frog.transform.position;

        // A tap in the top half is ignored, so after a full second the frog has not moved.
        Play.Do("tap top", "wait 1");
        Assert.Equal(standing, Play.Frog.transform.position);

        // The second tap comes while the frog is in the air and does not chain a second jump, so
        // it lands on leaf 1, not leaf 2.
        Play.Do("tap", "wait 0.1", "tap");
        Play.Landed();
        Assert.Equal(Play.Leaf(1).Find("realLeaf"), Play.Frog.transform.parent);

        // Space jumps like a tap.
        Input.key = KeyCode.Space;
        Play.Do("wait 0.02");
        Assert.True(PlayerMovement.instance.isPlayerMoving);
    }

    [Fact]
    public void OnLandingTheArrowAimsAtTheNextLeafThenAtTheIsland()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        Transform marker = BallLauncher.instance.realTarget.GetChild(0);

        Assert.Equal(Play.Leaf(1).Find("realLeaf").gameObject, BallLauncher.instance.nextPatch);
        Assert.True(marker.gameObject.activeSelf);

        // Seven more jumps leave the frog on leaf 7, the last of eight. From there the arrow
        // points at the island and its marker hides.
        for (int i = 1; i < 8; i++)
            Play.Jump();
        Assert.Equal(GameObject.Find("FinalPoint").transform.Find("realLeaf").gameObject, BallLauncher.instance.nextPatch);
        Assert.False(marker.gameObject.activeSelf);
    }

    [Fact]
    public void ALandingShakesSquashesScoresAndMovesTheWater()
    {
        Play.Start();
        Transform leaf = Play.Leaf(0);
        int rings = leaf.Find("realLeaf/Ring").GetComponent<ParticleSystem>().plays;
        Play.Do("click btn_Play");
        Play.Landed();
        Play.Do("wait 0.1");

        Assert.NotEqual(Vector3.zero, CameraManager.instance.mainCamera.transform.localPosition);
        Assert.True(PlayerMovement.instance.frog.transform.localScale.x > 1);
        Assert.True(leaf.position.y < 0);
        Assert.Equal(rings + 1, leaf.Find("realLeaf/Ring").GetComponent<ParticleSystem>().plays);
        // A perfect first landing scores 5.
        Assert.Equal("5", Play.Text("ui_Gameplay/Score"));
        Assert.True(Play.Shown("perfectScore0(Clone)"));
        Assert.True(GameObject.Find("UiParticlesCamera(Clone)").transform.Find("0").gameObject.activeSelf);
        Assert.Equal(2.5f, LevelManager.instance.water.transform.position.z);
        Assert.Equal(leaf.Find("realLeaf"), Play.Frog.transform.parent);

        Play.Do("wait 2");
        // One leaf of eight fills the stage bar to 1/8. After two seconds the squash has worn off,
        // back to scale 1.
        Assert.Equal(1f / 8, Play.Ui("ui_Gameplay/stageBar/filler").GetComponent<Image>().fillAmount, 2);
        Assert.Equal(1f, PlayerMovement.instance.frog.transform.localScale.x, 3);
    }

    [Fact]
    public void TheFourthPerfectStartsAPowerUpThatEndsThreeLandingsLater()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        // The first landing plus three jumps make four perfects in a row.
        for (int i = 0; i < 3; i++)
            Play.Jump();

        Assert.True(GameManager.instance.isPowerUp);
        Assert.Equal(PlayerMovement.instance._powerMat, PlayerMovement.instance.skinnedMeshRenderer.material);
        Assert.True(Play.Shown("ui_Gameplay/whiteFade"));
        Assert.NotEqual(SkinManager.instance.waterColorTypes[0].color0, SkinManager.instance.waterMaterial.colors["_Color0"]);
        Play.Do("tap");
        // A tap during a power-up runs the game at 5 times speed.
        Assert.Equal(5f, Time.timeScale);
        // Landings five and six keep the power-up, and the seventh ends it, restoring the normal
        // material and stage 0's water colour.
        Play.Landed();
        Play.Jump();
        Assert.True(GameManager.instance.isPowerUp);

        Play.Jump();
        Assert.False(GameManager.instance.isPowerUp);
        Assert.Equal(PlayerMovement.instance._normalMat, PlayerMovement.instance.skinnedMeshRenderer.material);
        Assert.Equal(SkinManager.instance.waterColorTypes[0].color0, SkinManager.instance.waterMaterial.colors["_Color0"]);
    }

    [Fact]
    public void JumpingThroughAGemAddsItAndSavesIt()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        // Stage 0 puts its gem between leaves 2 and 3, so the jump onto leaf 3 passes through it.
        for (int i = 0; i < 3; i++)
            Play.Jump();

        Assert.Equal(1, PlayerPrefs.GetInt("totalGems"));
        Assert.Equal("1", GameObject.Find("CanvasCamera").transform.Find("diamond/diamond").GetComponent<Text>().text);
        Assert.Equal("1", Play.Text("ui_Selection/diamond/diamond"));
    }

    [Fact]
    public void LandingOnTheIslandCompletesTheLevel()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        string output = "";
        // Seven jumps reach leaf 7 and the eighth reaches the island.
        for (int i = 0; i < 8; i++)
            output += Play.Jump();
        output += Play.Do("wait 2");

        Assert.Equal(GameManager.GameStates.LevelComplete, GameManager.instance.gameStates);
        Assert.Equal("flipjump", BallLauncher.instance.animator.state);
        Assert.True(Play.Shown("dialogues/LevelComplete/btn_Next"));
        Assert.Equal(ScoreManager.instance.Score.ToString(), Play.Text("dialogues/LevelComplete/score/score"));
        Assert.True(Play.Shown("dialogues/LevelComplete/newBestScore"));
        // Completing stage 0 saves stageNo 1, an animator speed of 1.2 and Player0 as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("stageNo"));
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("speedAnimator"), 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Player0"));
        Assert.Contains("analytics: Complete Game_Complete 1", output);
    }

    [Fact]
    public void NextPlaysTheNextStageWithTheScoreCarriedOn()
    {
        Play.Start();
        Play.Do("click btn_Play");
        Play.Landed();
        for (int i = 0; i < 8; i++)
            Play.Jump();
        Play.Do("wait 2");
        int score = ScoreManager.instance.Score;

        string output = Play.Do("click btn_Next", "wait 0.1");

        // Next shows a video ad before stage 1, which is laid out as medium.
        Assert.Contains("ad shown: VIDEO default", output);
        Assert.Equal(1, LevelManager.instance.stageNo);
        Assert.Equal(LevelDesigner.LevelType.medium, LevelDesigner.instance.levelModes[LevelDesigner.instance.levelNo].levelType);
        Assert.True(Play.Shown("ui_Gameplay"));
        Assert.False(Play.Shown("ui_MainMenu/logo"));
        // The score carries over into the next stage.
        Assert.Equal(score.ToString(), Play.Text("ui_Gameplay/Score"));
    }

    [Fact]
    public void FallingInTheWaterCallsTheCrocodileAndOffersARevive()
    {
        // Stage 4 is the bonus level. Aim(false) waits until the spinning frog points away from
        // every leaf, so the first jump falls in the water.
        Play.Start("stageNo=4");
        Play.Aim(false);
        Play.Do("click btn_Play");
        string output = Play.Landed() + Play.Do("wait 0.5");

        Assert.Contains("sound: sound3", output);
        Assert.NotNull(GameObject.Find("impact_water(Clone)"));
        Assert.True(LevelManager.instance.croco_Attack.activeSelf);
        Assert.False(Play.Frog.activeSelf);
        Assert.Equal(GameManager.GameStates.Revive, GameManager.instance.gameStates);
        Assert.True(Play.Shown("dialogues/Revive/btn_NoThanks"));
        float timer = Play.Ui("dialogues/Revive/btn_Revive/filler").GetComponent<Image>().fillAmount;
        Play.Do("wait 0.5");
        // The revive filler drains while the dialogue waits.
        Assert.True(Play.Ui("dialogues/Revive/btn_Revive/filler").GetComponent<Image>().fillAmount < timer);
    }

    [Fact]
    public void ReviveBringsTheFrogBackAndNoThanksEndsTheGame()
    {
        Play.Start("stageNo=4");
        Play.Aim(false);
        Play.Do("click btn_Play");
        Play.Landed();

        Assert.Contains("ad shown: REWARD_AD default", Play.Do("wait 0.5", "click btn_Revive", "wait 1"));
        Assert.Equal(GameManager.GameStates.Running, GameManager.instance.gameStates);
        Assert.True(Play.Frog.activeSelf);
        // The frog comes back at the centre of the bonus ring, (0, 0, -8.5), raised to the frog's
        // height of 0.6.
        Assert.True(Vector3.Distance(new Vector3(0, 0.6f, -8.5f), Play.Frog.transform.position) < 0.01f);
        Assert.False(LevelManager.instance.croco_Attack.activeSelf);
        Assert.True(LevelManager.instance.croco_Rotate.activeSelf);
        Assert.False(Play.Shown("dialogues"));

        Play.Aim(false);
        Play.Jump();
        Play.Do("wait 0.5", "click btn_NoThanks", "wait 0.1");
        Assert.Equal(GameManager.GameStates.GameOver, GameManager.instance.gameStates);
        Assert.True(Play.Shown("dialogues/LevelFail/btn_Restart"));
    }

    [Fact]
    public void WithoutAnAdTheGameIsOverAndRestartPlaysTheStageAgain()
    {
        Play.Start("stageNo=4");
        // The first jump lands on a leaf, so there is a score above 0 when the game ends.
        Play.Aim(true);
        Play.Do("click btn_Play");
        Play.Landed();
        // Showing the loaded rewarded video with auto reload off leaves none ready, so the fall
        // below cannot offer a revive.
        Tapdaq.TDSettings.getInstance().autoReloadAds = false;
        S_AdsSetting.reward_obj = null;
        Tapdaq.AdManager.ShowRewardVideo("default", null);
        Tapdaq.TDSettings.getInstance().autoReloadAds = true;
        string output;
        try
        {
            Play.Aim(false);
            output = Play.Jump();
            // Without a rewarded video the game goes straight to GameOver, and the fail dialogue
            // appears only after about two seconds.
            Assert.Equal(GameManager.GameStates.GameOver, GameManager.instance.gameStates);
            Assert.False(Play.Shown("dialogues/LevelFail"));
            output += Play.Do("wait 2.1");
        }
        finally
        {
            // A video is reloaded even if an assertion fails, because other tests expect one
            // ready.
            Tapdaq.AdManager.LoadRewardedVideo("default");
        }

        Assert.True(Play.Shown("dialogues/LevelFail"));
        Assert.Equal(ScoreManager.instance.Score.ToString(), Play.Text("dialogues/LevelFail/score/score"));
        Assert.True(ScoreManager.instance.Score > 0);
        Assert.True(Play.Shown("dialogues/LevelFail/newBestScore"));
        Assert.Contains("analytics: Fail Game_Fail 5", output);
        Assert.Contains("ad shown: VIDEO default", output);

        output = Play.Do("click btn_Restart", "wait 0.1");
        // Restart shows an interstitial, then replays stage 4 from a score of 0.
        Assert.Contains("ad shown: INTERSTITIAL default", output);
        Assert.Equal(4, LevelManager.instance.stageNo);
        Assert.Equal(0, ScoreManager.instance.Score);
        Assert.True(Play.Shown("ui_Gameplay"));
    }

    [Fact]
    public void TheChildIsRescuedAndFollowsTheFrogToTheIsland()
    {
        Play.Start("stageNo=2");
        // of the leaves' random turns, one that the frog coming from the front leaf of the trio reaches
        Play.Leaf(5).Find("realLeaf").eulerAngles = new Vector3(0, 45, 0);
        Play.Do("click btn_Play");
        Play.Landed();
        Transform child = Play.Leaf(5).Find("realLeaf/Follower");
        int score = 0;
        for (int i = 0; i < 9 && GameManager.instance.gameStates == GameManager.GameStates.Running; i++)
        {
            score = ScoreManager.instance.Score;
            Play.Jump();
            if (Play.Frog.transform.parent == Play.Leaf(5).Find("realLeaf"))
            {
                // Landing on the child's leaf is worth 10.
                Assert.Equal(score + 10, ScoreManager.instance.Score);
                Assert.NotNull(GameObject.Find("closeLand(Clone)"));
                Assert.True(Play.Leaf(5).Find("realLeaf/ChildParticle").gameObject.activeSelf);
            }
            if (!Play.Frog.transform.parent.parent.name.Contains("rotator"))
                Play.Do("wait 1.5");
        }

        Assert.Equal(GameManager.GameStates.LevelComplete, GameManager.instance.gameStates);
        Assert.Equal(GameObject.Find("FinalPoint").transform.Find("realLeaf"), child.parent);
        // A completion with the child rescued saves Player0 as 2, while a plain completion saves
        // 1.
        Assert.Equal(2, PlayerPrefs.GetInt("Player0"));
    }

    [Fact]
    public void InTheBonusLevelSixGemsCompleteTheLevel()
    {
        Play.Start("stageNo=4");
        // The bonus level pulls the camera back to 13 and makes the frog spin.
        Assert.Equal(13f, Camera.main.transform.parent.GetComponent<SmoothFollow>().distance);
        Assert.True(PlayerMovement.instance.rotateScript.enabled);
        Play.Aim(true);
        Play.Do("click btn_Play");
        Play.Landed();
        // The first landing takes one leaf's gem, and the frog is then back near the centre.
        Assert.Equal(1, PlayerPrefs.GetInt("totalGems"));
        Assert.True(Vector3.Distance(new Vector3(0, 0.6f, -8.5f), Play.Frog.transform.position) < 1.5f);

        // Each leaf holds one gem, so five more aimed jumps make six and finish the level.
        for (int i = 0; i < 5; i++)
        {
            Play.Aim(true);
            Play.Jump();
        }

        Assert.Equal(6, PlayerPrefs.GetInt("totalGems"));
        Assert.Equal(GameManager.GameStates.LevelComplete, GameManager.instance.gameStates);
        Assert.Equal(5, PlayerPrefs.GetInt("stageNo"));
    }

    [Fact]
    public void CharactersAreUnlockedWithGemsOrAdsAndTheChosenOnePlays()
    {
        Play.Start("totalGems=2");
        Play.Do("click btn_Selection", "swipe 1");
        Assert.True(CameraManager.instance.selectionCamera.gameObject.activeInHierarchy);
        Assert.False(CameraManager.instance.mainCamera.gameObject.activeInHierarchy);
        // Player1 costs 3 gems, one more than the 2 saved here.
        Assert.Equal("x3", Play.Text("ui_Selection/unlockDialogue/unlockButton/price"));

        // A failed unlock buzzes, plays sound15 and shakes the selection camera away from (0, 2,
        // -5).
        string output = Play.Do("click unlockButton", "wait 0.1");
        Assert.Contains("haptic: Warning", output);
        Assert.Contains("sound: sound15", output);
        Assert.NotEqual(Vector3.zero, CameraManager.instance.selectionCamera.transform.localPosition - new Vector3(0, 2, -5));
        Assert.Equal(0, PlayerPrefs.GetInt("Player1isLock"));

        PlayerPrefs.SetInt("totalGems", 5);
        Play.Do("back", "wait 0.1", "click btn_Selection", "swipe 1", "click unlockButton");
        // With 5 gems the unlock costs 3 and leaves 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Player1isLock"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalGems"));

        Play.Do("swipe 2");
        // Player2 needs four ads, and four clicks unlock it.
        Assert.Equal("4/4", Play.Text("ui_Selection/watchAdDialogue/remaingAdsNumber"));
        Play.Do("click watchAdButton", "click watchAdButton", "click watchAdButton", "click watchAdButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Player2isLock"));

        Play.Do("click btn_Select", "click btn_Back", "wait 0.1");
        // The selected character is saved as "frog" and plays as the next frog.
        Assert.Equal(2, PlayerPrefs.GetInt("frog"));
        Assert.Equal("Player2", Play.Frog.name);
        Play.Do("click btn_Play");
        Assert.True(PlayerMovement.instance.isPlayerMoving);
    }

    [Fact]
    public void SoundAndVibrationCanBeSwitchedOffAndStayOff()
    {
        Play.Start();
        Play.Do("click btn_Setting");
        Assert.True(Play.Shown("SettingDialogue/btn_Volume"));
        Assert.True(Play.Shown("SettingDialogue/btn_Vibrate"));

        Play.Do("click btn_Volume", "click btn_Vibrate");
        // In these settings 1 means off and 0 means on.
        Assert.Equal(1, PlayerPrefs.GetInt("soundeffect"));
        Assert.Equal(1, PlayerPrefs.GetInt("vibrate"));
        Assert.Equal("volume_off", Play.Ui("SettingDialogue/btn_Volume").GetComponent<Image>().sprite.name);

        // Load reloads the scene but keeps PlayerPrefs, so the settings must survive it.
        Play.Load();
        Play.Do("click btn_Setting");
        Assert.Equal("vibrate_off", Play.Ui("SettingDialogue/btn_Vibrate").GetComponent<Image>().sprite.name);
        string output = Play.Do("click btn_Play", "wait 3", "tap", "wait 3");
        Assert.DoesNotContain("sound:", output);
        Assert.DoesNotContain("haptic:", output);

        Play.Load();
        Play.Do("click btn_Setting", "click btn_Volume", "click btn_Vibrate");
        Assert.Equal(0, PlayerPrefs.GetInt("soundeffect"));
        Assert.Equal(0, PlayerPrefs.GetInt("vibrate"));
        Assert.Equal("volume_on", Play.Ui("SettingDialogue/btn_Volume").GetComponent<Image>().sprite.name);
        Assert.Equal("vibrate_on", Play.Ui("SettingDialogue/btn_Vibrate").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AdsShowWhereTheSceneAsksUntilTheyAreRemoved()
    {
        Play.Start();
        Assert.Contains("banner hidden", Play.Do("click btn_Selection"));
        Assert.Contains("banner shown: Bottom", Play.Do("back"));
        Assert.True(Tapdaq.AdManager.IsInterstitialReady("default"));
        Assert.Contains("REWARD_AD purchase", Play.Do("wait 0.1", "click btn_Selection", "swipe 2", "click watchAdButton"));
        Assert.True(InAppHandler.instance.isAdAvailable);
        Assert.Equal(1, PlayerPrefs.GetInt("Player2adWatched"));

        // Once "removead" is 1, neither banners nor interstitials nor video ads show.
        PlayerPrefs.SetInt("removead", 1);
        Play.Load();
        Assert.DoesNotContain("banner shown", Play.Do("click btn_Play"));
        Assert.DoesNotContain("ad shown", Play.Capture(() =>
        {
            S_Ads.instance.Show_staticinterstitial();
            S_Ads.instance.Show_videointerstitial();
        }));
    }

    [Fact]
    public void SoundsRiseInPitchTheFrogVibratesAndTheCameraFollows()
    {
        Play.Start();
        Assert.Contains("haptic: HeavyImpact", Play.Do("click btn_Play") + Play.Landed());
        float first = 0;
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
            first = System.Math.Max(first, source.pitch);
        Play.Jump();
        float second = 0;
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
            second = System.Math.Max(second, source.pitch);

        // Each landing in a row raises the highest pitch among the audio sources.
        Assert.True(second > first);
        Play.Do("wait 0.1");
        // The camera rig trails the frog by 10 along z.
        Assert.Equal(Play.Frog.transform.position.z - 10, Camera.main.transform.parent.position.z, 3);
    }
}
