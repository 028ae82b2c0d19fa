/*
 * Base for the game's tests. Each test constructs a fresh instance, which gives the game a new
 * temp data folder through an environment variable, sends console output into a buffer and starts
 * the program. Dispose restores real standard output and deletes the folder. Helpers feed command
 * lines to the program and read back the printed text, mixer values, the selected button's text
 * and objects by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// the engine's state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, with its own data folder, and keeps what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("SOLAR_SYSTEM_DATA", data);
        Console.SetOut(output);
        // Both the variable and the redirect are set before this call, so anything done or printed
        // at start already uses them.
        Program.Start();
    }

    public void Dispose()
    {
        // AutoFlush makes later output appear without an explicit flush.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(data, true);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) { Program.Run(line); }
    }

    protected string Printed => output.ToString();

    /// <summary>
    /// Shown relies on this so that Printed holds only what "show" printed.
    /// </summary>
    protected void Clear() => output.GetStringBuilder().Clear();

    // what "show" prints now
    protected string Shown()
    {
        Clear();
        Program.Run("show");
        return Printed;
    }

    protected static float Mixer(string name)
    {
        // A name never set makes GetFloat return false and leaves value at 0, so 0 is returned.
        Resources.Load<AudioMixer>("Sounds/Mixer").GetFloat(name, out float value);
        return value;
    }

    protected static string Selected => EventSystem.current.currentSelectedGameObject.transform.GetComponentInChildren<Text>().text;

    protected static GameObject Named(string name) => Object.FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);

    /// <summary>
    /// For example, (0,0,0) and (3,4,0) give sqrt(9+16+0) = 5.
    /// </summary>
    protected static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
}
