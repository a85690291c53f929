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

    /// <summary>Starts scene 1 on a saved ChosenLevel.</summary>
    public static GameManager Stage(int stage, params (string key, int value)[] prefs)
    {
        Load(1, prefs.Append(("ChosenLevel", stage)).ToArray());
        return GameManager.Instance;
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

    /// <summary>Holds one joystick axis for some frames, then lets it go.</summary>
    public static void Hold(string axis, float value, int frames)
    {
        CrossPlatformInputManager.SetAxis(axis, value);
        Frames(frames);
        CrossPlatformInputManager.SetAxis(axis, 0);
    }

    /// <summary>Steers the tower crane with the joystick until its hook hangs at the target.</summary>
    public static void Bring(Vector3 target)
    {
        TowerCraneControl crane = Get<TowerCraneControl>();
        float yaw = (float)(Math.Atan2(target.x, target.z) * 180 / Math.PI);
        float turn = (yaw - crane.platformCrane.transform.localEulerAngles.y + 540) % 360 - 180;
        Hold("HorizontalTT", Math.Sign(turn), (int)Math.Round(Math.Abs(turn) / 0.9));
        Vector3 trolley = crane.hookBase.transform.position;
        float reach = new Vector3(target.x, 0, target.z).magnitude - new Vector3(trolley.x, 0, trolley.z).magnitude;
        Hold("HorizontalTAA", Math.Sign(reach), (int)Math.Round(Math.Abs(reach) / 0.1));
        float lower = crane.hook.transform.position.y - target.y;
        Hold("VerticalTAA", -Math.Sign(lower), (int)Math.Round(Math.Abs(lower) / 0.1));
    }
}
