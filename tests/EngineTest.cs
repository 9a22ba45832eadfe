using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a clean scene and clean settings, with no pad and what the engine prints kept.
public abstract class EngineTest
{
    protected readonly StringWriter printed = new StringWriter();

    protected EngineTest()
    {
        PlayerPrefs.DeleteAll();
        Input.joystickNames = new string[0];
        Time.timeScale = 1;
        GUIController.isPause = GUIController.isMissionFailed = GUIController.gotTarget = false;
        health.ai = 100;
        Console.SetOut(printed);
    }

    protected int Printed(string line) => Regex.Matches(printed.ToString(), line).Count;
    protected static void Do(params string[] lines) => Array.ForEach(lines, Commands.Run);
    protected static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);
}
