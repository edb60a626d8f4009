using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine stand-in's global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine state, with a save folder of its own.</summary>
public abstract class EngineTest : IDisposable
{
    private readonly string saveFolder = Path.Combine(Path.GetTempPath(), "robot-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        LocalizationScript.LANGUAGE = 0;
        BildschirmMitteScript.switchScreenIntoLevelEndStatus = false;
    }

    public void Dispose()
    {
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Loads the example's level and starts its scripts without playing it.</summary>
    protected static void LoadExampleLevel()
    {
        ExampleLevel.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(ExampleLevel.Name);
        Engine.PlayFrames(2);
    }

    protected static void PlayUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 5000 && !done(); frame++) Engine.PlayFrames(1);
        Assert.True(done());
    }

    protected static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.PlayFrames(1);
        Input.Release(key);
    }
}
