/*
 * A console host for the game. It registers the two scene builders, loads MainMenu and runs one
 * frame. It then reads commands line by line until input ends or a quit is requested. Each line is
 * split on spaces and sent to Run. Any exception is printed with the line and the loop continues.
 * On exit, Quit is called unless it already was.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the two scenes, loads the main menu and runs the commands read from
/// standard input (see the README).
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame advances a fixed 1/30 s, so a wait maps to a whole number of frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public static void RegisterScenes()
    {
        Engine.RegisterScene("MainMenu", MainMenuScene.Create);
        Engine.RegisterScene("GamePlay", GamePlayScene.Create);
    }

    public static void Main()
    {
        // The invariant culture makes float.Parse and argument conversion read "1.5" the same on
        // every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        RegisterScenes();
        Engine.LoadScene("MainMenu");
        // One frame runs after loading so the menu is set up before the first command.
        Engine.Frame(FrameTime);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Repeated spaces collapse, and blank lines are skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot run \"" + line + "\": " + e.Message);
            }
        }
        if (!Engine.QuitRequested)
            Engine.Quit();
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call":
                // Everything after the method name becomes one argument, joined with single
                // spaces. For example, "call MessageBoxZalrotro UpdateMessage Well done" passes
                // "Well done"; with only three words, no argument is passed.
                Call(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "move":
                // GameObject.Find returns null for an unknown name. The resulting exception is
                // caught and printed in Main.
                GameObject.Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                break;
            case "wait":
                Wait(float.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (string pref in Engine.Prefs())
                    Console.WriteLine(pref);
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Runs frames for that many seconds of real time.</summary>
    public static void Wait(float seconds)
    {
        // The frame count rounds to the nearest frame. For example, 1 s gives 30 frames and 0.05 s
        // gives floor(1.5 + 0.5) = 2. The loop stops early once a quit is requested.
        for (int i = 0; i < Mathf.FloorToInt(seconds / FrameTime + 0.5f) && !Engine.QuitRequested; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>A button press: the public method on the newest active component of that type.</summary>
    static void Call(string component, string method, string argument)
    {
        // The match is on the class name or any base class name, so "PopUp" also finds a
        // DialogBox. The last object in FindObjectsOfType's result wins.
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(b => IsA(b.GetType(), component));
        // The method must be public, have the given name, and take no parameter without an
        // argument or exactly one with one.
        MethodInfo handler = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (handler == null)
        {
            Console.WriteLine("No active " + component + " with " + method + (argument == null ? "()" : "(argument)"));
            return;
        }
        // The text is converted to the parameter's type, for example "100" to an int. A failed
        // conversion throws out to Main.
        object[] args = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, handler.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            handler.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Exception: " + e.InnerException);
        }
    }

    static bool IsA(Type type, string name)
    {
        // The recursion ends when BaseType becomes null, above object.
        return type != null && (type.Name == name || IsA(type.BaseType, name));
    }

    /// <summary>The screen: the open menus, then every visible Text as "object: text".</summary>
    static void Show()
    {
        foreach (CanvasGroup menu in UnityEngine.Object.FindObjectsOfType<CanvasGroup>())
        {
            // The menu's own alpha must be exactly 1. Its ancestors are checked from the parent
            // up, so a fading menu or one inside a hidden menu is not listed.
            if (menu.alpha == 1f && Visible(menu.transform.parent))
                Console.WriteLine("menu: " + menu.name);
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Labels are listed with object name and text when their alpha is above 0 and nothing
            // on the way to the root is hidden.
            if (text.alpha > 0f && Visible(text.transform))
                Console.WriteLine(text.name + ": " + text.text);
        }
    }

    static bool Visible(Transform part)
    {
        for (; part != null; part = part.parent)
        {
            CanvasGroup group = part.GetComponent<CanvasGroup>();
            // Only an alpha of exactly 0 hides. A half-faded CanvasGroup still counts as visible.
            if (group != null && group.alpha == 0f)
                return false;
        }
        return true;
    }
}
