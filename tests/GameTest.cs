/*
 * Base of the tests: each starts the program as the README's start does, on a fresh save in a
 * temporary GAME_DATA_DIR, and drives it with the host's typed commands. The engine and GameData are
 * static, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-test").FullName);
    }

    protected GameTest()
    {
        File.Delete(GameData.saveFileName);
        GameData.LoadGame();
        GameData.slotSelected = -1;
        GameData.IsBonusLevel = false;
        Engine.errors.Clear();
        Host.Start();
    }

    /// <summary>No message or coroutine of the game may have thrown.</summary>
    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    /// <summary>Runs the commands and returns what the program printed meanwhile.</summary>
    protected static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Builds the current scene anew, as after a change of scene.</summary>
    protected static void Reopen()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Engine.SceneName);
        Host.Frames(1);
    }

    /// <summary>The content of the active text whose path ends with the name, or null.</summary>
    protected static string Text(string name)
    {
        string line = Host.Show().FirstOrDefault(l => l.StartsWith("text ") && ("/" + l.Substring(5, l.IndexOf(": ") - 5)).EndsWith("/" + name));
        return line?.Substring(line.IndexOf(": ") + 2);
    }

    /// <summary>"on", "off" or null (not shown) for the button whose path ends with the name.</summary>
    protected static string Button(string name)
    {
        string line = Host.Show().FirstOrDefault(l => l.StartsWith("button ") && ("/" + l.Substring(7).Replace(" (off)", "")).EndsWith("/" + name));
        return line == null ? null : line.EndsWith(" (off)") ? "off" : "on";
    }

    protected static T Find<T>() where T : Component
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Opens the normal levels up to the given one and starts it from the level menu, past its tutorial pages.</summary>
    protected static Game Play(int level, int health = 1, int stars = 0)
    {
        NewGame();
        for (int i = 0; i <= level; i++)
        {
            GameData.Slot.openLevelState[GameData.levels[i].name] = new LevelState { starsCount = stars };
        }
        GameData.Slot.knightData[GameData.Slot.knightType].health = health;
        Reopen();
        Run("click PanelLevel/Level" + (level % 10 + 1));
        if (Button("Skip") == "on")
        {
            Run("click Skip");
        }
        else if (Button("PanelTutorial(Clone)/Next") == "on")
        {
            Run("click PanelTutorial(Clone)/Next");
        }
        return Find<Game>();
    }

    protected static Ground Cell(int x, int y)
    {
        return Find<GameLevel>().field[y, x];
    }

    /// <summary>Taps the cells in turn, each given as x, y.</summary>
    protected static void Tap(params int[] xy)
    {
        for (int i = 0; i < xy.Length; i += 2)
        {
            Run("tap Cell x:" + xy[i] + " y:" + xy[i + 1]);
        }
    }

    /// <summary>Opens the level menu from the main menu with slot 1, new or saved.</summary>
    protected static void NewGame()
    {
        if (Engine.SceneName != "MenuMain")
        {
            Host.Start();
        }
        Run("click Start");
        if (Engine.SceneName == "MenuMain")
        {
            Run("click Slot1");
        }
    }
}
