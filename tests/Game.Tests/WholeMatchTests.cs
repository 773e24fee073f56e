/*
 * Plays a whole match against the computer. On each step the player takes at most one action, and
 * the loop waits half a second between steps and checks for errors. Afterwards the test checks
 * that the result text, the finish places and the top record match `GlobalData.rank`.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WholeMatchTests : SceneTest
{
    /// <summary>One step of the player's turn, as a player at the screen would take it.</summary>
    private static void PlayerStep()
    {
        // The player does nothing off their own turn or after the match ends.
        if (GlobalData.whoseMoveName != GlobalData.nick || GlobalData.finish)
        {
            return;
        }
        // Actions are tried in priority order: add a unit, roll when no second die is set, choose
        // a movable car, then move the chosen car to its allowed plane.
        if (GameObject.Find("addUnitButton") != null)
        {
            Click("addUnitButton");
        }
        else if (GlobalData.cubes[1] == 0 && GameObject.Find("cube(Clone)") != null)
        {
            Click("cube(Clone)");
        }
        else if (GlobalData.unitChoised == null)
        {
            Unit car = Cars('s').FirstOrDefault(u => u._enablePlane != null && u._status != "wait");
            if (car != null)
            {
                car.OnMouseDown();
            }
        }
        else if (GlobalData.unitChoised.GetComponent<Unit>()._enablePlane != null && GlobalData.unitChoised.GetComponent<Unit>()._onPlane != null)
        {
            Click(GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.name);
        }
    }

    [Fact]
    public void AMatchAgainstTheComputerPlaysToTheResultAndTheRecords()
    {
        StartAIMatch();
        // With no scripted values, every roll comes from a `Random` seeded with 1.
        Dice();
        // The cap of 8000 half-second steps bounds the match at 4000 waited seconds.
        for (int i = 0; i < 8000 && !GlobalData.finish; i++)
        {
            PlayerStep();
            Wait(0.5f);
            NoErrors();
        }
        Assert.True(GlobalData.finish);
        Wait(4);
        // `rank[1][0]` is the winner's nick, which decides between win and lose.
        Assert.Contains(GlobalData.nick == GlobalData.rank[1][0] ? "You Win" : "You Lose", Find<Text>("result").text);
        foreach (int place in GlobalData.rank.Keys)
        {
            // Each place's value at index 1 is shown as the third child of `finish_<place>`.
            Assert.Equal(GlobalData.rank[place][1], GameObject.Find("finish_" + place).transform.GetChild(2).GetComponent<Text>().text);
        }
        Assert.Equal("1", GameObject.Find("record_0").GetComponent<Record>().rank.text);
        NoErrors();
    }
}
