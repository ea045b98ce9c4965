using System.Reflection;
using CarLockDino;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for each test: a new UnityCallSDK and hidden mask, the clock at 0, the SDK stand-in emptied.
/// </summary>
public abstract class GameTest
{
    protected readonly UnityCallSDK sdk;
    protected readonly MaskScript mask;

    protected GameTest()
    {
        typeof(Singleton<UnityCallSDK>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AndroidJavaClass.Calls.Clear();
        AndroidJavaClass.Answers.Clear();
        PlayerPrefs.SetInt("adsFree", 0);
        Time.timeScale = 1;
        Time.realtimeSinceStartup = 0;
        SceneManager.requestedScene = -1;
        UnityCallSDK.timer = 0;
        UnityCallSDK.timeDone = false;
        mask = new GameObject("Mask").AddComponent<MaskScript>();
        mask.Hide();
        sdk = Singleton<UnityCallSDK>.Instance;
    }

    /// <summary>
    /// One frame lasting the given seconds, with the key that went down in it.
    /// </summary>
    protected void Frame(float seconds, KeyCode? key = null)
    {
        Time.unscaledDeltaTime = seconds;
        Time.realtimeSinceStartup += seconds;
        Input.keyDown = key;
        typeof(UnityCallSDK).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sdk, null);
        Input.keyDown = null;
    }

    protected static int Count(string call)
    {
        return AndroidJavaClass.Calls.FindAll(c => c == call).Count;
    }

    /// <summary>
    /// The call that shows the ad (or sends the command) of that id.
    /// </summary>
    protected static string Shown(string id)
    {
        return "U3dCallIOS(" + id + ", strNull, strNull)";
    }

    protected static string Queried(string id)
    {
        return "getAndRe(" + id + ", , )";
    }
}
