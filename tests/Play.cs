using System;
using System.IO;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start's input lines on its scenes, as a player would, and reads the game's objects.</summary>
static class Play
{
    public static StringWriter Out;

    public static void Boot(params string[] lines)
    {
        Out = new StringWriter();
        Console.SetOut(Out);
        Scenes.Boot();
        Lines(lines);
    }

    /// <summary>Enters the arena and joins as Alice; MyPlayer stands at Spawn1, facing north.</summary>
    public static GameObject Join(params string[] lines)
    {
        Boot("wait 300", "call Canvas ChangeToScene 2", "wait 5", "text Name_Canvas/NameEntry/PlayerName Alice", "call Name_Canvas/NameEntry SetText", "wait 2");
        Lines(lines);
        return Find("MyPlayer");
    }

    public static Player_Controller Pc { get { return Get<Player_Controller>("MyPlayer"); } }
    public static Shooting Gun { get { return Find("MyPlayer").GetComponentInChildren<Shooting>(); } }

    /// <summary>Puts MyPlayer at (x, 1, z), turned yaw degrees from north.</summary>
    public static void Stand(float x, float z, float yaw)
    {
        Find("MyPlayer").transform.position = new Vector3(x, 1, z);
        Find("MyPlayer").transform.rotation = Quaternion.Euler(0, yaw, 0);
    }
    public static void Fire() { Lines("down Fire1", "wait 1", "up Fire1", "wait 1"); }

    public static void Lines(params string[] lines) { foreach (string l in lines) Program.Run(l); }
    public static GameObject Find(string path) { return Program.Find(path); }
    public static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }
}
