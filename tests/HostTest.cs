using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on emptied PlayerPrefs and an unpaying store, with what the host prints
/// kept in printed.</summary>
public abstract class HostTest
{
    protected readonly StringWriter printed = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        UnityEngine.Purchasing.Store.paysForTests = false;
    }

    protected static int Active { get { return SceneManager.GetActiveScene().buildIndex; } }

    // Starts the host, which opens the main menu, then loads scene when it is another.
    protected static void Open(int scene)
    {
        Host.Start();
        if (scene != 1)
            Load(scene);
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Run("tick 0.02");
    }

    protected static GameObject Find(string name)
    {
        return Host.Scene.First(o => o.name == name);
    }

    protected static T Find<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }
}
