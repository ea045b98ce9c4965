/*
 * Runs UnityCallSDK as a console loop in which each line of standard input is one frame. Arguments
 * such as 150=1,30 preset the answers that AndroidJavaClass gives by id. The mask and singleton
 * are made and initialised first. Each frame moves the clock forward, may press a key and may call
 * a public method by name, then runs the private Update. It then prints every "name=value" state
 * entry that differs from the frame before.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using CarLockDino;
using UnityEngine;

/// <summary>
/// 扮演Unity播放器：创建遮罩和UnityCallSDK，每行标准输入为一帧
/// </summary>
class Program
{
    /// <summary>
    /// Static and non-public fields are included, so State also shows hidden and shared values.
    /// </summary>
    const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=');
            // "150=1,30" makes each CallStatic<string> with first argument 150 return "1,30".
            AndroidJavaClass.Answers[pair[0]] = pair[1];
        }
        // The mask's Awake fills MaskScript._Instance, which State reads. Hiding it first means a
        // shown mask appears as a change.
        new GameObject("Mask").AddComponent<MaskScript>().Hide();
        UnityCallSDK sdk = Singleton<UnityCallSDK>.Instance;
        sdk.Init();
        sdk.InitAndroid(() => UnityEngine.Debug.Log("InitAndroid action ran"));
        MethodInfo update = typeof(UnityCallSDK).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        Stopwatch clock = Stopwatch.StartNew();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] before = State(sdk);
            // The delta is taken before realtimeSinceStartup is overwritten. For example, 2.0
            // followed by 2.5 gives 0.5.
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.unscaledDeltaTime = now - Time.realtimeSinceStartup;
            Time.realtimeSinceStartup = now;
            // The line splits into at most two parts, so "GetCompanyName acme corp" passes "acme
            // corp" as one argument.
            string[] parts = line.Split(new[] { ' ' }, 2);
            Input.keyDown = parts[0] == "key" ? (KeyCode?)Enum.Parse(typeof(KeyCode), parts[1]) : null;
            try
            {
                // An empty line only runs a frame.
                if (parts[0] != "key" && parts[0] != "")
                {
                    typeof(UnityCallSDK).GetMethod(parts[0]).Invoke(sdk, parts.Skip(1).ToArray());
                }
                // Update runs after the command, so that frame sees the command's effect.
                update.Invoke(sdk, null);
            }
            catch (TargetInvocationException ex)
            {
                // Unity logs a script's exception and plays on
                UnityEngine.Debug.LogError(ex.InnerException);
            }
            // Only new entries print. For example, a pause prints "Time.timeScale=0" but not the
            // old value.
            foreach (string change in State(sdk).Except(before))
            {
                Console.WriteLine("  changed: " + change);
            }
        }
    }

    /// <summary>
    /// UnityCallSDK的字段、时间缩放和遮罩，每项为“名=值”
    /// </summary>
    static string[] State(UnityCallSDK sdk)
    {
        return typeof(UnityCallSDK).GetFields(AllFields)
            .Select(field => field.Name + "=" + field.GetValue(sdk))
            .Concat(new[] { "Time.timeScale=" + Time.timeScale, "mask.activeSelf=" + MaskScript._Instance.gameObject.activeSelf })
            .ToArray();
    }
}
