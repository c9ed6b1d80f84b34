// Drives the game as the host does: a fresh world and data folder per test, the host's
// commands, and what the screens hold.
using System;
using System.IO;
using System.Reflection;
using com.joymeng.PaymentSdkV2;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static StringWriter Output;
    public static string Data;

    public static void Start(RuntimePlatform platform = RuntimePlatform.Android, string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("moto-test").FullName;
        Output = new StringWriter();
        Console.SetOut(Output);
        autodrome.JumpToSelect = false;
        Host.Start(Data, platform);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    public static void Frames(int n) { Host.Run("frames " + n); }

    public static void Click(string target, string method) { Run("click " + target + " " + method, "frames 2"); }

    public static void Garage(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Start(platform);
        Run("click main_game load_scene select", "frames 3");
    }

    /// <summary>The garage, then start_game, until the countdown of the race.</summary>
    public static void Race(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Garage(platform);
        Click("moto_show", "show_map");
        Click("moto_show", "start_game");
        Frames(8);
        Assert.Equal("track_0", Application.loadedLevelName);
    }

    /// <summary>A paid answer, set here in test code only: the kit stand-in itself always answers unpaid.</summary>
    public static void Paid(string target, string method, int id)
    {
        Run("click " + target + " " + method, "frames 1");
        Assert.Equal(PaymentResultCode.PAYMENT_FAILED, PaymentSDK.getInstance.getResult(id));
        PaymentJoy.results[id] = PaymentResultCode.PAYMENT_SUCCESS;
        Frames(2);
    }

    /// <summary>Frames until the scene changes, at most n.</summary>
    public static void Until(string scene, int n = 3000)
    {
        for (int i = 0; i < n && Application.loadedLevelName != scene; i++) Frames(1);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    public static main_game App { get { return sys.app; } }

    /// <summary>The live object of that name, or "parent/child".</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject g = World.Find(names[0]);
        return names.Length == 1 ? g : g.transform.FindChild(names[1]).gameObject;
    }

    public static bool Active(string path) { return Find(path).activeInHierarchy; }
    public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
    public static UISprite Sprite(string path) { return Find(path).GetComponent<UISprite>(); }
    public static moto Bike(int i) { return Find("player" + i).GetComponent<moto>(); }

    public static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }
}
