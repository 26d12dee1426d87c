using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, empty prefs and timeScale 1, and can load the host's scenes.
/// </summary>
public abstract class game_test
{
    protected readonly StringWriter log = new StringWriter();

    static game_test()
    {
        SceneManager.sceneLoaded += scenes.build;
    }

    protected game_test()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        game_data.Instance.level_no = 1;
        Console.SetOut(log);
    }

    protected static void frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) {
            Engine.Frame();
        }
    }

    protected static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool shown(string name) => GameObject.Find(name) != null;

    // A panel of the host's scene, found even while it is hidden.
    protected static GameObject panel(string name) => scenes.panels.Find(p => p.name == name);

    protected static int count(string name) => UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);

    protected static void near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, was {actual}");
    }
}
