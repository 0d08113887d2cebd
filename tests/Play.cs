using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game as the example does: the example's scenes, frames of 1/30 s, button calls.
/// </summary>
public static class Play
{
    static bool registered;

    /// <summary>A fresh start: no objects, empty PlayerPrefs, the stand-ins' default answers.</summary>
    public static void Reset()
    {
        Engine.Reset();
        if (!registered)
        {
            Program.RegisterScenes();
            registered = true;
        }
        IntegrationManager.purchasesPaid = false;
        IntegrationManager.videosFinished = false;
        GamePlayController.isOver = false;
        UnityEngine.Random.InitState(7);
    }

    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame(Program.FrameTime);
    }

    public static void Menu()
    {
        Reset();
        Load("MainMenu");
    }

    /// <summary>Starts level 1 of the Primary series from the main menu and picks the gun.</summary>
    public static void Level()
    {
        Menu();
        Find<ButtonClickActions>().PlayButtonPressed();
        Wait(0.1f);
        Find<GunSelectionScript>().SelectGun();
    }

    public static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Last();
    }

    public static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static string[] OpenMenus()
    {
        return GameController.Instance.Menues.Where(m => m.GetComponent<CanvasGroup>().alpha == 1f).Select(m => m.name).ToArray();
    }

    /// <summary>What the game printed while the action ran.</summary>
    public static string Output(Action action)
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
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
