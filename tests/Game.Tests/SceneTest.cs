using System.Linq;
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

    protected static void NoErrors()
    {
        Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors.Select(e => e.ToString())));
    }

    /// <summary>From the logo to the match against the computer, seated at s.</summary>
    protected static void StartAIMatch(string nick = "Bob")
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        Host.Type("InputNameAI", nick);
        Click("button_start");
        Wait(8);
    }

    protected static Unit[] Cars(char side)
    {
        return Object.FindObjectsOfType<Unit>().Where(u => u._side == side).ToArray();
    }
}
