using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because they share PlayerPrefs, Time.timeScale, the loaded scene and
/// Console.Out, which Play.Capture swaps out.
/// </summary>
public class ComponentTests
{
    [Fact]
    public void TileManagerSpawnsItsTilesAndTargetTile()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        GameObject prefabs = new GameObject("Prefabs");
        // The templates sit under an inactive parent so they never run in the scene themselves;
        // their clones come out active.
        prefabs.SetActive(false);
        GameObject tile = new GameObject("tile");
        tile.transform.parent = prefabs.transform;
        GameObject target = new GameObject("target");
        target.transform.parent = prefabs.transform;
        GameObject road = new GameObject("Road");
        // Road stays inactive until both fields are set, so TileManager's Awake runs only once
        // tilePrefabs and targetTile are assigned.
        road.SetActive(false);
        TileManager manager = road.AddComponent<TileManager>();
        manager.tilePrefabs = new GameObject[] { tile };
        manager.targetTile = target;
        road.SetActive(true);

        // Five tile clones come first, and the target clone is the sixth and last child.
        Assert.Equal(6, road.transform.childCount);
        Assert.Equal("tile(Clone)", road.transform.GetChild(0).name);
        Assert.Equal(155f, road.transform.GetChild(1).position.z);
        Assert.Equal("target(Clone)", road.transform.GetChild(5).name);
        Assert.Equal(25f, road.transform.GetChild(5).position.z);
    }

    [Fact]
    public void CameraFollowAndFollowTrackTheirTarget()
    {
        // A power-up tap elsewhere leaves Time.timeScale at 5, so it is set back to 1 before
        // frames are stepped.
        Time.timeScale = 1;
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(2, 5, 10);
        CameraFollow camera = new GameObject("camera").AddComponent<CameraFollow>();
        camera.target = target.transform;
        camera.offset = new Vector3(0, 8, -6);
        camera.speed = 60;
        Follow platform = new GameObject("platform").AddComponent<Follow>();
        platform.target = target;
        platform.follow = true;
        for (int i = 0; i < 3; i++)
            Engine.RunFrame();

        // Only x and z add the offset: 2 + 0 and 10 - 6 give x 2 and z 4, while y is the offset's
        // 8 rather than 5 + 8. The platform takes the target's x and z and keeps y at 0.
        Assert.Equal(new Vector3(2, 8, 4), camera.transform.position);
        Assert.Equal(new Vector3(2, 0, 10), platform.transform.position);
    }

    [Fact]
    public void RotateSpinsAndAroundRotateCirclesWhileTheFrogStands()
    {
        Play.Start();
        Rotate spinner = new GameObject("spinner").AddComponent<Rotate>();
        spinner.speed = 90;
        AroundRotate circler = new GameObject("circler").AddComponent<AroundRotate>();
        circler.transform.position = new Vector3(4, 0, 0);
        circler.origin = new GameObject("origin").transform;
        Play.Do("wait 1");

        Assert.Equal(90f, spinner.transform.eulerAngles.y, 1);
        // One second at radius 4 turns the circler 30°: 4·cos30° ≈ 3.46 and -4·sin30° = -2, while
        // its own rotation stays identity.
        Assert.Equal(3.46f, circler.transform.position.x, 1);
        Assert.Equal(-2f, circler.transform.position.z, 1);
        Assert.Equal(Quaternion.identity, circler.transform.rotation);

        // Once the frog is jumping, the circler holds its place.
        Play.Do("click btn_Play");
        Vector3 held = circler.transform.position;
        Play.Do("wait 0.1");
        Assert.Equal(held, circler.transform.position);
    }

    [Fact]
    public void ApplyForceThrowsItsBodyOntoTheTarget()
    {
        Time.timeScale = 1;
        GameObject manager = new GameObject("Instantiate Manager");
        // "first" fills index 0 so the target is child 1. The second pass adds its target after
        // that one and moves the same child 1.
        new GameObject("first").transform.parent = manager.transform;
        foreach (Vector3 point in new Vector3[] { new Vector3(0, 0, 10), new Vector3(-6, 0, 8) })
        {
            new GameObject("target").transform.parent = manager.transform;
            manager.transform.GetChild(1).position = point;
            GameObject ball = new GameObject("ball");
            ball.transform.position = new Vector3(0, 5, 0);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<ApplyForce>().force();
            for (int i = 0; i < 600 && ball.transform.position.y > 0; i++)
                Engine.RunFrame();

            Assert.Equal(point.z, ball.transform.position.z, 0);
            // its Update draws x back toward xVelocity, so it lands short of the target, on its side
            Assert.InRange(ball.transform.position.x, point.x, point.x / 3);
        }
    }

    [Fact]
    public void ResetPlayerPrefsForgetsACharacterAndVibrateFollowsTheSetting()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Player1isLock", 1);
        PlayerPrefs.SetInt("Player1adWatched", 2);
        GameObject character = new GameObject("Player1");
        // The cleared keys are built from the GameObject's name, "Player1", plus isLock and
        // adWatched.
        character.AddComponent<SelectionObjectScript>().ResetPlayerPrefs();
        Assert.Equal(0, PlayerPrefs.GetInt("Player1isLock"));
        Assert.Equal(0, PlayerPrefs.GetInt("Player1adWatched"));

        AudioManager audio = character.AddComponent<AudioManager>();
        // Vibrate prints while "vibrate" is unset and stays silent once it is 1.
        Assert.Contains("vibrate", Play.Capture(audio.Vibrate));
        PlayerPrefs.SetInt("vibrate", 1);
        Assert.Equal("", Play.Capture(audio.Vibrate));
    }
}
