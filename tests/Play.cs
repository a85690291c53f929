using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the host's builders on a save of the test's own.</summary>
static class Play
{
    public static void Load(int scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        foreach (string axis in new[] { "HorizontalTT", "VerticalTT", "HorizontalTAA", "VerticalTAA" }) CrossPlatformInputManager.SetAxis(axis, 0);
        Time.timeScale = 1;
        Engine.BuildScene = Scenes.Build;
        Engine.LoadScene(scene);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    public static T Get<T>() where T : Component
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }
}
