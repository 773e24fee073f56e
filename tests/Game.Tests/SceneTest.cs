using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A test that runs the program as the player does: player/'s scenes, clicks and waits.
/// </summary>
public abstract class SceneTest : GameTest
{
    protected SceneTest()
    {
        Host.fast = true;
        Host.Start();
    }

    protected static void Wait(float seconds)
    {
        Host.Wait(seconds);
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "no active " + name);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>What the program writes on the console while the action runs.</summary>
    protected static string Output(System.Action action)
    {
        System.IO.TextWriter stdout = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(stdout);
        }
        return output.ToString();
    }

    protected static void NoErrors()
    {
        Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors.Select(e => e.ToString())));
    }

    /// <summary>From the logo to the match against the computer, seated at s.</summary>
    protected static void StartAIMatch(string nick = "Bob", params string[] switchedOff)
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        foreach (string opponent in switchedOff)
        {
            Click("Toggle_" + opponent);
        }
        Host.Type("InputNameAI", nick);
        Click("button_start");
        Wait(8);
    }

    protected static Unit[] Cars(char side)
    {
        return Object.FindObjectsOfType<Unit>().Where(u => u._side == side).ToArray();
    }

    /// <summary>Dice that give these values first, then ones from a fixed seed.</summary>
    private sealed class ScriptedDice : System.Random
    {
        private readonly Queue<int> values;

        public ScriptedDice(int[] values) : base(1)
        {
            this.values = new Queue<int>(values);
        }

        public override int Next(int minValue, int maxValue)
        {
            return values.Count > 0 ? values.Dequeue() : base.Next(minValue, maxValue);
        }
    }

    protected static void Dice(params int[] values)
    {
        typeof(DropCubes).GetField("_random", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new ScriptedDice(values));
    }

    /// <summary>Sets a waiting car of the side on a plane, as a past move would have left it.</summary>
    protected static Unit Put(char side, string plane, string status = "go")
    {
        Unit car = Cars(side).Where(u => u._status == "wait").OrderBy(u => u.tag).Last();
        car.tag = "go";
        car._status = status;
        GlobalData.playerActiveUnits[side].Add(car.gameObject);
        car._enablePlane = GameObject.Find(plane);
        car.NewPlane();
        car.transform.position = car._onPlane.transform.position;
        return car;
    }

    /// <summary>The sounds playing now.</summary>
    protected static string[] Sounds()
    {
        return Object.FindObjectsOfType<AudioSource>().Select(a => a.clip.name).ToArray();
    }

    /// <summary>The plane that look says is marked for the chosen car.</summary>
    protected static string Marked()
    {
        return Host.Look().Split('\n').Single(line => line.StartsWith("marked: ")).Trim().Substring("marked: ".Length);
    }

    protected static int PointsOf(string panel)
    {
        return int.Parse(Find<MenuPanels>(panel).points.text);
    }
}
