/*
 * Drives the GamePlay scene from standard input: Main starts it, then passes each line to Command
 * until input ends. Most commands advance frames with Engine.RunFrame after acting, while show and
 * unknown commands only print. Buttons and listed objects are found by walking CanvasOverLayer and
 * CanvasCamera and skipping inactive objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Plays the GamePlay scene: runs frames and reads a player's commands, one a line.
public static class Program
{
    public static void Main()
    {
        GamePlay.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Command(string line)
    {
        // Splits at the first space only, so "wait 0.5" gives a command and an argument. A blank
        // line gives no words and falls to the empty case.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                Button button = FindButton(argument);
                if (button == null)
                    Console.WriteLine("no button " + argument);
                else
                    button.onClick.Invoke();
                Engine.RunFrame();
                break;
            case "tap":
                Input.mouseDown = true;
                // Taps the horizontal middle of the screen, at three quarters of its height for
                // "tap top" and one quarter for any other argument.
                Input.mousePosition = new Vector3(Screen.width / 2f, argument == "top" ? Screen.height * 0.75f : Screen.height * 0.25f, 0);
                Engine.RunFrame();
                break;
            case "back":
                Input.key = KeyCode.Escape;
                Engine.RunFrame();
                break;
            case "swipe":
                ((SliderMenu)UnityEngine.Object.FindObjectOfType(typeof(SliderMenu))).ActiveSiblingIndex = int.Parse(argument);
                Engine.RunFrame();
                break;
            case "wait":
                // Seconds become frames at 60 per second, truncated: "wait 0.5" runs 30 frames,
                // and anything under 1/60 runs none. The invariant culture expects a dot as the
                // decimal point.
                for (int i = (int)(float.Parse(argument, CultureInfo.InvariantCulture) * 60); i > 0; i--)
                    Engine.RunFrame();
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click NAME, tap, tap top, back, swipe N, wait SECONDS, show");
                break;
        }
    }

    static Button FindButton(string name)
    {
        // Returns the first active, interactable match in depth-first order, searching
        // CanvasOverLayer before CanvasCamera.
        foreach (Button button in FindAll<Button>())
            if (button.name == name && button.gameObject.activeInHierarchy && button.interactable)
                return button;
        return null;
    }

    static List<T> FindAll<T>() where T : Component
    {
        List<T> list = new List<T>();
        foreach (string canvas in new string[] { "CanvasOverLayer", "CanvasCamera" })
            Collect(GameObject.Find(canvas), list);
        return list;
    }

    static void Collect<T>(GameObject go, List<T> list) where T : Component
    {
        if (go == null || !go.activeInHierarchy)
            return;
        T part = go.GetComponent<T>();
        if (part != null)
            list.Add(part);
        for (int i = 0; i < go.transform.childCount; i++)
            Collect(go.transform.GetChild(i).gameObject, list);
    }

    static void Show()
    {
        Console.WriteLine("state: " + GameManager.instance.gameStates);
        GameObject frog = LevelManager.instance.currentFrog;
        Transform on = frog.transform.parent;
        // Names the leaf when the frog's parent is a realLeaf. Otherwise it reports stand within
        // 1.5 of the frog start (0, 0.6, -8.5), and - beyond that.
        string standsOn = on != null && on.name == "realLeaf" ? on.parent.name : Vector3.Distance(frog.transform.position, new Vector3(0, 0.6f, -8.5f)) < 1.5f ? "stand" : "-";
        Console.WriteLine(frog.name + " at " + frog.transform.position + " on " + standsOn);
        foreach (Transform t in FindAll<Transform>())
        {
            string path = t.name;
            // Leaves out the root canvas, so btn_Play prints as ui_MainMenu/btn_Play.
            for (Transform p = t.parent; p != null && p.parent != null; p = p.parent)
                path = p.name + "/" + path;
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            if (text != null)
                path += ": " + text.text;
            else if (image != null)
                path += ": " + (image.sprite != null ? image.sprite.name : image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            Console.WriteLine("  " + path);
        }
    }
}
