using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DockStation;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does Unity's part for a test: makes objects as a scene holds them, fills serialized fields and
/// reads what the app prints. Everything made is destroyed after the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const string Config = "AD_ID_ADMOB_BANNER=banner-id\nAD_ID_ADMOB_INTERSTITIAL=interstitial-id\nAD_INTERSTITIAL_FREQUENCY=10\nAD_BANNER_POSITION=Top\n";

    private static readonly string shippedConfigPath = PreBuildConfig.configPath;
    private readonly List<GameObject> made = new List<GameObject>();
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string TakePrinted()
    {
        string printed = Printed;
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected GameObject Make(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        made.Add(obj);
        return obj;
    }

    protected static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static object Serialized(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// A button that fires a CMenu event of its name, as the scene wires it.
    /// </summary>
    protected Button Wire(CMenu events, string name, UnityAction action, UnityEngine.Object owner)
    {
        Button button = Make(name).AddComponent<Button>();
        events.SubscribeOnEvent(name, action, owner);
        events.AttachEventToButton(name, button);
        return button;
    }

    /// <summary>
    /// The ad controller with the given settings file (none when null) applied before it wakes.
    /// </summary>
    protected MAdController MakeAdController(string config, bool start = true)
    {
        PreBuildConfig.configPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        if (config != null)
            File.WriteAllText(PreBuildConfig.configPath, config);
        GameObject obj = Make("ADController", false);
        MAdController controller = obj.AddComponent<MAdController>();
        controller.UpdateParameters();
        obj.SetActive(true);
        if (start)
            obj.SendMessage("Start");
        return controller;
    }

    public void Dispose()
    {
        foreach (GameObject obj in made)
            UnityEngine.Object.Destroy(obj);
        File.Delete(PreBuildConfig.configPath);
        PreBuildConfig.configPath = shippedConfigPath;
        Advertisement.showResult = ShowResult.Finished;
        Application.platform = RuntimePlatform.Android;
        Console.SetOut(console);
    }
}
