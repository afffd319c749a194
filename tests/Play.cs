/*
 * Drives the GamePlay scene for tests and returns its console output. Start resets PlayerPrefs to
 * the given "key=int" pairs and calls Load; the static registered flag makes only the first Load
 * call GamePlay.Start, and later loads reload the scene. Do and Load run their commands inside
 * Capture, which collects Console.Out. Landed, Jump and Aim poll the game's singletons between
 * short waits.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Starts the GamePlay scene that example/ builds and plays it with a player's commands.
static class Play
{
    static bool registered;

    public static string Start(params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (string pref in prefs)
            PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        return Load();
    }

    public static string Load()
    {
        return Capture(() =>
        {
            if (!registered)
                GamePlay.Start();
            else
            {
                // LoadScene completes on a later frame, so frames are run before any command is
                // sent.
                SceneManager.LoadScene("GamePlay");
                Engine.RunFrame();
                Engine.RunFrame();
            }
            registered = true;
            Program.Command("wait 3");
        });
    }

    public static string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                Program.Command(command);
        });
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an action that throws still leaves Console.Out as it was.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Runs frames until the frog stands again or falls.
    public static string Landed()
    {
        string output = "";
        // Stops after 600 "wait 0.02" steps, once the frog stops moving, or once the state leaves
        // Running.
        for (int i = 0; i < 600 && PlayerMovement.instance.isPlayerMoving && GameManager.instance.gameStates == GameManager.GameStates.Running; i++)
            output += Do("wait 0.02");
        return output + Do("wait 0.1");
    }

    public static string Jump()
    {
        return Do("tap") + Landed();
    }

    // In the bonus level: waits until the spinning frog aims at a leaf that holds its gem, or far from every leaf.
    public static void Aim(bool atLeaf)
    {
        for (int i = 0; i < 1200; i++)
        {
            float nearest = float.MaxValue;
            Transform leafs = LevelDesigner.instance.allleafs.transform;
            // Distances are taken to a point 0.6 below realTarget. With atLeaf, only leaves with
            // more than one child count; if none qualifies, nearest stays MaxValue and only the
            // far case can return.
            for (int j = 0; j < leafs.childCount; j++)
                if (!atLeaf || leafs.GetChild(j).childCount > 1)
                    nearest = Math.Min(nearest, Vector3.Distance(leafs.GetChild(j).position, BallLauncher.instance.realTarget.position - Vector3.up * 0.6f));
            // After 1200 polls with no match, Aim simply returns.
            if (atLeaf ? nearest < 0.4f : nearest > 3)
                return;
            Do("wait 0.02");
        }
    }

    public static GameObject Ui(string path)
    {
        Transform t = GameObject.Find("CanvasOverLayer").transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    public static bool Shown(string path)
    {
        GameObject go = Ui(path);
        return go != null && go.activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Ui(path).GetComponent<Text>().text;
    }

    public static Transform Leaf(int index)
    {
        return LevelDesigner.instance.allleafs.transform.GetChild(index);
    }

    public static GameObject Frog
    {
        get { return PlayerMovement.instance.gameObject; }
    }
}
