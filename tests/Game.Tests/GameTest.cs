/*
 * The base class for the game tests. Its constructor gives each test a fresh temp folder as
 * persistentDataPath, resets DataManager, starts the host, and clears the recorded sounds and
 * engine errors. Dispose fails the test if any engine error was logged, then deletes the folder.
 * Parallel runs are off because this state is static and shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/* each test: its own persistentDataPath, a fresh DataManager, the host's scenes and prefabs */
public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "snowboard-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Debug.Printer = s => { };
        Directory.CreateDirectory(Dir);
        Application.persistentDataPath = Dir;
        // The reset comes after the path change and before Host.Start, so the host boots on this
        // test's empty folder.
        DataManager.ResetInstance();
        Host.Start(Dir);
        AudioSource.Played.Clear();
        Engine.Errors.Clear();
    }

    /* loads a scene as the game does, then runs a frame */
    protected static void Load(string scene)
    {
        DataManager.GetInstance().ChangeScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Command));
    }

    protected static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

    /// <summary>
    /// Reads a field by name, private ones included, so tests can assert on internal state.
    /// </summary>
    protected static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public virtual void Dispose()
    {
        Assert.Empty(Engine.Errors);
        // A failed delete is ignored so that cleanup alone never fails a test.
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
