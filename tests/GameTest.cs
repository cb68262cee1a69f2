using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, on a fresh save, and drives it with host commands.
/// </summary>
public abstract class GameTest
{
    protected StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        SDKManager.Instance().paidKeys.Clear();
        SDKManager.Instance().rewardAdReady = false;
        Host.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Host.Run(line), line);
    }

    /// <summary>Loads the scene again, as a later visit or launch does, and lets it start.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Host.Frames(0.1f);
    }

    /// <summary>Unlocks Free Run ("FreeMode") or X Mode ("XMode") and drives into it from the title screen.</summary>
    protected static void EnterMode(string mode)
    {
        PlayerPrefs.SetInt(mode + "IsUnLock", 1);
        PlayerPrefs.SetInt("FristTime", 1);
        Load("Cover");
        Run(mode == "FreeMode" ? "call Cover.FreeRunSelected" : "call Cover.MissionSelected", "call Cover.PlayButtonClicked", "call Garage.OnPlay", "wait 0.2");
    }

    protected static GameObject Obj(string name)
    {
        return Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    protected static bool Shown(string name)
    {
        GameObject go = Obj(name);
        return go != null && go.activeInHierarchy;
    }

    protected static string TextOf(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static T Get<T>() where T : Component
    {
        return Resources.FindObjectsOfTypeAll<T>().First();
    }

    protected static GameDataEditor.GDEUserDataData User
    {
        get { return Main.Sington().GetUserData(); }
    }
}
