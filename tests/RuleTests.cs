/*
 * Checks the game's rules end to end through Play: each test resets PlayerPrefs with Play.Start,
 * drives input, then asserts on singletons, saved prefs, overlay UI and scene objects. The stageNo
 * pref picks which level layout loads, and Play.Load checks what survives a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the game rests on: scores, unlocking, level layouts and the revive timer.
public class RuleTests
{
    [Fact]
    public void TheBestScoreIsBeatenOnlyByAHigherScore()
    {
        // From a stored best of 10, the first landing keeps it; two jumps later the stored best
        // reads 15 and the flag is set.
        Play.Start("bestScore=10");
        Play.Do("click btn_Play");
        Play.Landed();
        Assert.False(ScoreManager.instance.isNewBestScore);
        Assert.Equal(10, PlayerPrefs.GetInt("bestScore"));

        Play.Jump();
        Play.Jump();
        Assert.True(ScoreManager.instance.isNewBestScore);
        Assert.Equal(15, PlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void TheScoreIsCarriedOnlyToTheNextStage()
    {
        // With Load=2 the saved 30 is kept and shown; with Load=1 the score starts at 0.
        Play.Start("score=30", "Load=2");
        Assert.Equal(30, ScoreManager.instance.Score);
        Assert.Equal("30", Play.Text("ui_Gameplay/Score"));

        Play.Start("score=30", "Load=1");
        Assert.Equal(0, ScoreManager.instance.Score);
    }

    [Fact]
    public void AdsWatchedForACharacterAreSavedAndTheFourthUnlocksIt()
    {
        Play.Start();
        // Three of four ads give "1/4" left and a fill of 0.75, that is 3/4, while Player2isLock
        // stays 0.
        Play.Do("click btn_Selection", "swipe 2", "click watchAdButton", "click watchAdButton", "click watchAdButton");
        Assert.Equal("1/4", Play.Text("ui_Selection/watchAdDialogue/remaingAdsNumber"));
        Assert.Equal(0.75f, Play.Ui("ui_Selection/watchAdDialogue/watchAdBar/filler").GetComponent<Image>().fillAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("Player2isLock"));

        // After a reload the count still reads 1/4; the fourth ad sets Player2isLock to 1 and
        // closes the dialogue.
        Play.Load();
        Play.Do("click btn_Selection", "swipe 2");
        Assert.Equal("1/4", Play.Text("ui_Selection/watchAdDialogue/remaingAdsNumber"));
        Play.Do("click watchAdButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Player2isLock"));
        Assert.False(Play.Shown("ui_Selection/watchAdDialogue"));
        Assert.True(GameObject.Find("Player2").transform.Find("poof2").gameObject.activeSelf);
    }

    [Fact]
    public void EachLevelTypeIsLaidOutAsItsModeSays()
    {
        Play.Start("stageNo=0");
        // stageNo=0: gaps along z of 3.5 to 4, up to 6.5 before the last leaf, x within ±0.5, the
        // last leaf at z 22.5, and a gem at height 3 midway between leaves 2 and 3.
        for (int i = 0; i < 7; i++)
        {
            float gap = Play.Leaf(i + 1).position.z - Play.Leaf(i).position.z;
            Assert.InRange(gap, 3.5f, i == 6 ? 6.5f : 4f);
            Assert.InRange(Play.Leaf(i).position.x, -0.5f, 0.5f);
        }
        Assert.Equal(22.5f, Play.Leaf(7).position.z);
        Vector3 between = (Play.Leaf(2).position + Play.Leaf(3).position) / 2;
        Assert.True(Vector3.Distance(new Vector3(between.x, 3, between.z), GameObject.Find("gem(Clone)").transform.position) < 0.001f);
        int otherKinds = 0;
        // Ten random layouts give 40 checks of leaves 4 to 7, and at least 15 must not be green
        // leaves.
        for (int layout = 0; layout < 10; layout++)
        {
            Play.Start("stageNo=0");
            for (int i = 4; i < 8; i++)
                if (Play.Leaf(i).name != "leaf_green(Clone)")
                    otherKinds++;
        }
        Assert.True(otherKinds >= 15);

        // stageNo=1: exactly two leaves move with an iTween, and the gem's z matches the midpoint
        // of leaves 1 and 2 to three decimals.
        Play.Start("stageNo=1");
        int moving = 0;
        for (int i = 0; i < 8; i++)
            if (Play.Leaf(i).Find("realLeaf").GetComponent<iTween>() != null)
                moving++;
        Assert.Equal(2, moving);
        Assert.Equal((Play.Leaf(1).position.z + Play.Leaf(2).position.z) / 2, GameObject.Find("gem(Clone)").transform.position.z, 3);

        Play.Start("stageNo=2");
        // stageNo=2: leaf 5 shows its Follower and leaf 4 does not; leaves 4 and 6 lie 4 from it,
        // and leaves 3 and 7 lie 8 behind and ahead in z.
        Vector3 child = Play.Leaf(5).position;
        Assert.True(Play.Leaf(5).Find("realLeaf/Follower").gameObject.activeSelf);
        Assert.False(Play.Leaf(4).Find("realLeaf/Follower").gameObject.activeSelf);
        Assert.Equal(4f, Vector3.Distance(child, Play.Leaf(4).position), 3);
        Assert.Equal(4f, Vector3.Distance(child, Play.Leaf(6).position), 3);
        Assert.Equal(child.z - 8, Play.Leaf(3).position.z, 3);
        Assert.Equal(child.z + 8, Play.Leaf(7).position.z, 3);
        Assert.NotNull(GameObject.Find("rotator2"));

        Play.Start("stageNo=3");
        // stageNo=3: x is -0.5 at even indices and 0.5 at odd ones; the boss text shows and no gem
        // exists.
        for (int i = 0; i < 8; i++)
            Assert.Equal(i % 2 == 0 ? -0.5f : 0.5f, Play.Leaf(i).position.x);
        Assert.True(Play.Ui("ui_Gameplay/bossLevelText").activeSelf);
        Assert.Null(GameObject.Find("gem(Clone)"));

        Play.Start("stageNo=4");
        // stageNo=4: six leaves about 6.755 from (0,0,-8.5), compared to one decimal, each with a
        // gem at local (0,2,0).
        Assert.Equal(6, LevelDesigner.instance.allleafs.transform.childCount);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(6.755f, Vector3.Distance(new Vector3(0, 0, -8.5f), Play.Leaf(i).position), 1);
            Assert.Equal(new Vector3(0, 2, 0), Play.Leaf(i).Find("gem(Clone)").localPosition);
        }
        Assert.True(Play.Ui("ui_Gameplay/bonusLevelText").activeSelf);
    }

    [Fact]
    public void TheReviveTimerRunningOutEndsTheGame()
    {
        Play.Start("stageNo=4");
        // The frog is aimed more than 3 from every leaf before the jump; after landing and a 3
        // wait the state is Revive, and one more second turns it to GameOver.
        Play.Aim(false);
        Play.Do("click btn_Play");
        Play.Landed();
        Play.Do("wait 3");
        Assert.Equal(GameManager.GameStates.Revive, GameManager.instance.gameStates);

        Play.Do("wait 1");
        Assert.Equal(GameManager.GameStates.GameOver, GameManager.instance.gameStates);
        Assert.False(Play.Shown("dialogues/Revive"));
        Assert.True(Play.Shown("dialogues/LevelFail"));
    }
}
