// Drives the host's registry and commands as a player would, without pacing the frames.
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play()
    {
        Scenes.Register();
        Program.Paced = false;
    }

    /// <summary>
    /// A fresh install: no saved value, signed out, the same random draws, then the scene loads.
    /// </summary>
    public static void Start(string scene)
    {
        Fresh();
        Engine.Load(scene);
    }

    public static void Fresh()
    {
        Engine.Step();
        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.Instance.SignOut();
        Social.Active = new Local();
        Time.timeScale = 1f;
        UnityEngine.Random.seed = 7;
        Engine.QuitAsked = false;
        Engine.Printed.Clear();
    }

    /// <summary>
    /// Plays with the frames paced at 60 a second, where the scripts read the wall clock.
    /// </summary>
    public static void Paced(System.Action play)
    {
        Program.Paced = true;
        try
        {
            play();
        }
        finally
        {
            Program.Paced = false;
        }
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    public static T Get<T>(string name)
    {
        return Program.Lookup(name).GetComponent<T>();
    }

    /// <summary>
    /// The height of the first active object of that name.
    /// </summary>
    public static float Y(string name)
    {
        return Program.Find(name).transform.position.y;
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    public static List<string> Printed
    {
        get { return Engine.Printed; }
    }

    public static string Scene
    {
        get { return Application.loadedLevelName; }
    }
}
