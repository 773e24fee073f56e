/*
 * Plays whole AI matches through the scene harness. Each test reaches a match, from the menu or
 * through StartAIMatch, and places cars with Put. It fixes the next dice with Dice, then clicks
 * objects by name and advances game time with Wait. Afterwards it checks cars, planes, points and
 * GlobalData. Face and At read the board by object name. The order matters: the dice are fixed
 * before the cube is clicked, and most checks come after a Wait so that animations and turn
 * changes have run. Every test ends with NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : SceneTest
{
    [Fact]
    public void TheMatchOpensOnThePlayersSideWithTheDice()
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        // Foma sits on side e, as the lobby tests show, so turning him off leaves only s, w and n.
        // That is why there is no playerPanel_2 and side e gets no cars.
        Click("Toggle_AI Foma");
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(3);
        Assert.Equal("dr", Engine.sceneName);
        Assert.Null(GameObject.Find("playerPanel_2"));
        Assert.Equal("AI Erema", Find<MenuPanels>("playerPanel_0").holderName.text);
        Assert.Empty(Cars('e'));
        Assert.Equal(4, Cars('s').Length);
        // The five further seconds let the opening finish. Only then is startGame true, the turn
        // Bob's and the camera on side s's point.
        Wait(5);
        Assert.True(GlobalData.startGame);
        Assert.Equal("Bob", GlobalData.whoseMoveName);
        Assert.Equal(GameObject.Find("camera_point_s").transform.position, GameObject.Find("Main Camera").transform.position);
        Assert.Equal("yourPanel", GameObject.Find("whoseMoveImg").transform.parent.name);
        Assert.Equal(2, Object.FindObjectsOfType<Cubes>().Length);
        Assert.Equal("s_i", Find<Image>("btnUnitImg_1").sprite.name);
        Assert.Equal(new Color(1, 1, 0, 1).ToString(), Find<Renderer>("traffic_49").material.color.ToString());
        // The first car of side s waits on its spawn point s_1.
        Assert.Equal(GameObject.Find("s_1").transform.position, Cars('s')[0].transform.position);
        NoErrors();
    }

    /// <summary>
    /// Looks for the child of yourPanel named cubeEmpty followed by n and returns its sprite name.
    /// It returns null when there is no such child; if several children share the name, the first
    /// one wins.
    /// </summary>
    private static string Face(int n)
    {
        Transform panel = GameObject.Find("yourPanel").transform;
        for (int i = 0; i < panel.childCount; i++)
        {
            if (panel.GetChild(i).name == "cubeEmpty" + n)
            {
                return panel.GetChild(i).GetComponent<Image>().sprite.name;
            }
        }
        return null;
    }

    /// <summary>
    /// World position of the named object, used to compare where cars, gates, cameras and panels
    /// end up.
    /// </summary>
    private static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void ARollWithNoMoveBeepsClearsTheDiceAndPassesTheTurn()
    {
        StartAIMatch();
        Put('s', "z_4", "zona");
        Dice(3, 2);
        Click("cube(Clone)");
        Assert.Equal("cubes_3", Face(1));
        Assert.Equal("cubes_2", Face(2));
        // The beep and the zeroed GlobalData.cubes are checked before any Wait, so both happen on
        // the click itself. The turn passes to the computer only after a further second, and the
        // faces then reset to cubes_0.
        Assert.Contains("beep", Sounds());
        Assert.Equal(new[] { 0, 0 }, GlobalData.cubes);
        Wait(1);
        Assert.Equal("AI Erema", GlobalData.whoseMoveName);
        Assert.Equal("cubes_0", Face(1));
        NoErrors();
    }

    [Fact]
    public void ASixBringsACarInAtOnceStrikingAnOpponentOnTheStartPlane()
    {
        StartAIMatch();
        // The rival stands on p_49, where an entering s car lands, as checked below.
        Unit rival = Put('w', "p_49");
        Dice(6, 1);
        Click("cube(Clone)");
        Wait(5);
        Unit car = Cars('s').Single(u => u._status == "go");
        Assert.Equal("p_49", car._onPlane.name);
        Assert.Equal("wait", rival._status);
        Assert.Equal(At("w_4"), rival.transform.position);
        // The total is 10 points: 5 for entering, as the points test shows for a plain 6 and 1,
        // plus 5 for the strike. The struck side loses 5.
        Assert.Equal(10, PointsOf("yourPanel"));
        Assert.Equal(-5, PointsOf("playerPanel_0"));
        // Entering one car must not move the others: each waiting car stays on the spawn point
        // named s_ plus its tag.
        foreach (Unit waiting in Cars('s').Where(u => u._status == "wait"))
        {
            Assert.Equal(At("s_" + waiting.tag), waiting.transform.position);
        }
        NoErrors();
    }

    [Fact]
    public void WithACarOutASixShowsTheAddButtonThatBringsTheNext()
    {
        StartAIMatch();
        Put('s', "p_8");
        Dice(6, 2);
        Click("cube(Clone)");
        // Only a tenth of a second passes before the add button is clicked. Once the button has
        // brought the second car to p_49, it is gone.
        Wait(0.1f);
        Click("addUnitButton");
        Wait(2);
        // The count is two: the car put on p_8 and the one brought in.
        Assert.Equal(2, GlobalData.playerActiveUnits['s'].Count);
        Assert.Contains(Cars('s'), u => u._onPlane != null && u._onPlane.name == "p_49");
        Assert.Null(GameObject.Find("addUnitButton"));
        NoErrors();
    }

    [Fact]
    public void ChoosingACarMarksItsTargetAndTheMoveDrivesItThere()
    {
        StartAIMatch();
        Unit stuck = Put('s', "z_4", "zona");
        Unit car = Put('s', "p_8");
        Dice(4, 2);
        Click("cube(Clone)");
        // With dice 4 and 2, p_8 plus 4 is p_12, which is marked enable at once on the click.
        Assert.Equal("enable", Find<Plane>("p_12")._status);
        // Choosing the car in zone z_4 sets unitChoised but shows no EndPointIndicator. Choosing
        // the p_8 car puts the indicator over p_12 and the SelectPlane under p_8.
        Click("btnUnitImg_4");
        Assert.Same(stuck.gameObject, GlobalData.unitChoised);
        Assert.Null(GameObject.Find("EndPointIndicator"));
        Click("btnUnitImg_3");
        Assert.Same(car.gameObject, GlobalData.unitChoised);
        Assert.Equal(At("p_12").x, At("EndPointIndicator").x);
        Assert.Equal(At("p_8").z, At("SelectPlane").z);
        Assert.NotNull(GameObject.Find("showMapBtn"));
        Click("p_12");
        Wait(2);
        Assert.Equal("p_12", car._onPlane.name);
        // The z position and the y angle are rounded, so small float differences left by the drive
        // still pass.
        Assert.Equal(System.Math.Round(At("p_12").z), System.Math.Round(car.transform.position.z));
        Assert.Equal(System.Math.Round(Find<Plane>("p_12").transform.eulerAngles.y), System.Math.Round(car.transform.eulerAngles.y));
        // p_12 plus the unused die of 2 gives p_14 as the next enable plane.
        Assert.Equal("p_14", car._enablePlane.name);
        NoErrors();
    }

    [Fact]
    public void EndingOnAnOpponentStrikesItWithTheHammerOnOneToFour()
    {
        StartAIMatch();
        Unit car = Put('s', "p_8");
        Unit rival = Put('w', "p_10");
        Dice(2, 1);
        Click("cube(Clone)");
        // With dice 2 and 1, p_8 plus 2 lands on the rival at p_10, which is therefore marked
        // attack.
        Assert.Equal("attack", Find<Plane>("p_10")._status);
        Click("btnUnitImg_4");
        Assert.NotNull(GameObject.Find("hammer(Clone)"));
        Assert.Null(GameObject.Find("rocket(Clone)"));
        Click("p_10");
        // Dust is checked at 1.2 seconds, while the strike plays. The results are checked after
        // three more seconds.
        Wait(1.2f);
        Assert.NotNull(GameObject.Find("dust(Clone)"));
        Wait(3);
        Assert.Equal("p_10", car._onPlane.name);
        Assert.Equal("wait", rival._status);
        Assert.Equal(At("w_4"), rival.transform.position);
        // The first child of garage_w grows to a y scale of at least 100 when the struck car
        // returns.
        Assert.True(GameObject.Find("garage_w").transform.GetChild(0).localScale.y >= 100);
        // No entry is involved here, so only the strike's 5 points count.
        Assert.Equal(5, PointsOf("yourPanel"));
        Assert.Equal(-5, PointsOf("playerPanel_0"));
        NoErrors();
    }

    [Fact]
    public void ChoosingAnotherCarTakesTheHammerAndTheLightAlong()
    {
        StartAIMatch();
        Put('s', "p_8");
        Put('w', "p_10");
        Unit other = Put('s', "p_20");
        Put('w', "p_22");
        Put('s', "p_44");
        Dice(2, 1);
        Host.Execute("click cube(Clone)");
        Host.Execute("click btnUnitImg_4");
        Host.Execute("click btnUnitImg_3");
        // After switching from btnUnitImg_4 to btnUnitImg_3 there is still exactly one hammer.
        // SelectLight follows the car on p_20, checked to 3 decimals in x and z.
        Assert.Single(Object.FindObjectsOfType<Hammer>());
        Assert.Equal(other.transform.position.x, At("SelectLight").x, 3);
        Assert.Equal(other.transform.position.z, At("SelectLight").z, 3);
        Host.Execute("click unitImg_1");
        Assert.Same(other.gameObject, GlobalData.unitChoised);
        // Choosing btnUnitImg_2 removes the hammer, and a later click on p_10 does not bring it
        // back.
        Host.Execute("click btnUnitImg_2");
        Assert.Null(GameObject.Find("hammer(Clone)"));
        Host.Execute("click p_10");
        Assert.Null(GameObject.Find("hammer(Clone)"));
        NoErrors();
    }

    [Fact]
    public void EndingOnAnOpponentOnFiveOrSixSendsTheRocket()
    {
        StartAIMatch();
        Unit car = Put('s', "p_9");
        Unit rival = Put('w', "p_14");
        // With dice 5 and 1, p_9 plus 5 reaches the rival on p_14 with a 5, so the rocket appears
        // instead of the hammer. In the hammer test the strike came from a 2.
        Dice(5, 1);
        Host.Execute("click cube(Clone)");
        Host.Execute("click btnUnitImg_4");
        Assert.NotNull(GameObject.Find("rocket(Clone)"));
        Assert.Null(GameObject.Find("hammer(Clone)"));
        Assert.Equal("p_14", Marked());
        // Marked gives the name of the marked plane, and clicking it returns an empty string from
        // Host.Execute.
        Assert.Equal(string.Empty, Host.Execute("click " + Marked()));
        // Explosion and smoke are checked 2.6 seconds after the click. By three seconds later the
        // rocket is gone.
        Wait(2.6f);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.NotNull(GameObject.Find("smoke(Clone)"));
        Wait(3);
        Assert.Equal("p_14", car._onPlane.name);
        Assert.Equal("wait", rival._status);
        Assert.Null(GameObject.Find("rocket(Clone)"));
        NoErrors();
    }

    [Fact]
    public void AZonePlaneOpensItsGateCostsAPointAndPushesTheZoneAlong()
    {
        StartAIMatch();
        Unit car = Put('s', "p_2");
        Unit rival = Put('w', "z_4", "zona");
        // The gate's starting height is kept. The test checks that the gate has dropped below it
        // at 0.4 seconds and is back at exactly that height by 3 seconds.
        float gate = At("gate_4").y;
        Dice(2, 1);
        Click("cube(Clone)");
        Click("btnUnitImg_4");
        Click("p_4");
        Wait(0.4f);
        Assert.True(At("gate_4").y < gate);
        Wait(2.6f);
        // With dice 2 and 1, p_2 plus 2 is p_4, the way into the zone. The car ends on z_4 as
        // zona, and the rival already in the zone is pushed to z_5.
        Assert.Equal("z_4", car._onPlane.name);
        Assert.Equal("zona", car._status);
        Assert.Equal("z_5", rival._onPlane.name);
        // Entering the zone costs one point, leaving the player at -1.
        Assert.Equal(-1, PointsOf("yourPanel"));
        Assert.Equal(gate, At("gate_4").y);
        // The remaining die of 1 makes z_5, one step ahead, the next enable plane.
        Assert.Equal("z_5", car._enablePlane.name);
        NoErrors();
    }

    [Fact]
    public void AJumpPlaneCarriesTheCarOverTheBridgeRaisingTheBarriers()
    {
        StartAIMatch();
        Unit car = Put('s', "p_49");
        Dice(2, 1);
        Click("cube(Clone)");
        // From p_49 a 2 reaches p_3, and the jump carries the car on to p_11.
        Assert.Equal("p_3", car._enablePlane.name);
        Click("btnUnitImg_4");
        Click("p_3");
        float raised = 0;
        // Frames run one at a time so that the highest barrier angle is caught. Within 90 frames
        // the barrier must pass 45 degrees and end near 0 to one decimal.
        for (int i = 0; i < 90; i++)
        {
            Engine.Frame();
            raised = System.Math.Max(raised, GameObject.Find("plankBarrier_11").transform.localEulerAngles.z);
        }
        Assert.Equal("p_11", car._onPlane.name);
        Assert.True(raised > 45);
        Assert.Equal(0, GameObject.Find("plankBarrier_11").transform.localEulerAngles.z, 1);
        NoErrors();
    }

    [Fact]
    public void ACarLeavingACornerForABlockedJumpLeavesTheCorner()
    {
        StartAIMatch();
        Unit car = Put('s', "p_31", "corner");
        Put('s', "p_27");
        // CornerClose(31) is called directly, and the one-second Wait lets it finish before the
        // roll.
        Actions.CornerClose(31);
        Wait(1);
        Dice(4, 1);
        Click("cube(Clone)");
        Click("btnUnitImg_4");
        Click("p_35");
        Wait(3);
        Assert.Equal("p_35", car._onPlane.name);
        Assert.Equal("go", car._status);
        // After the car leaves, l_31 sits at y -0.05, checked to 3 decimals.
        Assert.Equal(-0.05f, At("l_31").y, 3);
        // The remaining die of 1 then moves the car on from p_35 to p_36.
        Click("btnUnitImg_4");
        Click("p_36");
        Wait(3);
        Assert.Equal("p_36", car._onPlane.name);
        NoErrors();
    }

    [Fact]
    public void FourCarsInCornersWinAndTheCornerDoorsShut()
    {
        StartAIMatch();
        foreach (string corner in new[] { "p_19", "p_31", "p_43" })
        {
            // Three cars already fill corners p_19, p_31 and p_43. The fourth reaches p_7 from p_5
            // with the 2.
            Put('s', corner, "corner");
        }
        Unit car = Put('s', "p_5");
        Dice(2, 1);
        Click("cube(Clone)");
        Click("btnUnitImg_1");
        Click("p_7");
        Wait(3);
        Assert.Equal("corner", car._status);
        Assert.True(GlobalData.finish);
        // The corner win brings the player to 50 points, and l_7 drops to -0.01.
        Assert.Equal(50, PointsOf("yourPanel"));
        Assert.Equal(-0.01f, At("l_7").y, 3);
        NoErrors();
    }

    [Fact]
    public void TheFourthCarHomeEndsTheMatchAndTheConesOpenBeforeHome()
    {
        StartAIMatch();
        foreach (string home in new[] { "h_54", "h_53", "h_52" })
        {
            Put('s', home);
        }
        // Three cars on h_54, h_53 and h_52 make atHome['s'] 3 straight after Put.
        Assert.Equal(3, GlobalData.atHome['s']);
        Unit car = Put('s', "p_47");
        Dice(4, 1);
        Click("cube(Clone)");
        // p_47 plus 4 is h_51, the one home plane still free.
        Assert.Equal("h_51", car._enablePlane.name);
        // The first cone's position is kept to show that merely choosing the car moves it within
        // half a second, before any move.
        Vector3 cone = GameObject.Find("contConus_49").transform.GetChild(0).position;
        Click("btnUnitImg_1");
        Wait(0.5f);
        Assert.NotEqual(cone, GameObject.Find("contConus_49").transform.GetChild(0).position);
        Click("h_51");
        Wait(3);
        Assert.Equal("home", car._status);
        Assert.Equal("h_51", car._onPlane.name);
        Assert.True(GlobalData.finish);
        // The fourth car home ends the match at 30 points.
        Assert.Equal(30, PointsOf("yourPanel"));
        NoErrors();
    }

    [Fact]
    public void DoublesRollAgainUntilTheThird()
    {
        StartAIMatch();
        // Values are taken in pairs, one pair per roll: three doubles in turn. The turn stays with
        // Bob after the first two doubles and passes after the third.
        Dice(3, 3, 2, 2, 4, 4);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Bob", GlobalData.whoseMoveName);
            Click("cube(Clone)");
            Wait(1);
        }
        Assert.Equal("AI Erema", GlobalData.whoseMoveName);
        NoErrors();
    }

    [Fact]
    public void TheComputerRollsAndMovesOnItsOwn()
    {
        StartAIMatch();
        // Bob's 3 and 2 gives no move, so the turn passes. The computer's 6 and 1 leaves its
        // moving car on p_14 with 5 points.
        Dice(3, 2, 6, 1);
        Click("cube(Clone)");
        Wait(5);
        Unit car = Cars('w').Single(u => u._status == "go");
        Assert.Equal("p_14", car._onPlane.name);
        Assert.Equal(5, PointsOf("playerPanel_0"));
        NoErrors();
    }

    [Fact]
    public void AClickOnTheComputersTurnLeavesItsCarToTheComputer()
    {
        StartAIMatch();
        Unit car = Put('w', "p_20");
        Dice(3, 2, 4, 1);
        Click("cube(Clone)");
        // Polls in steps of 0.05 seconds, for up to 5 seconds, until the computer's target is
        // marked.
        for (int i = 0; i < 100 && GameObject.Find("EndPointIndicator") == null; i++)
        {
            Wait(0.05f);
        }
        string marked = Marked();
        Assert.Equal("AI Erema", GlobalData.whoseMoveName);
        Host.Execute("click " + marked);
        // The click during the computer's turn moves nothing. The computer then drives the car
        // itself from p_20 to p_25, 4 plus 1 further.
        Assert.Equal(At("p_20"), car.transform.position);
        Wait(3);
        Assert.Equal("p_25", car._onPlane.name);
        NoErrors();
    }

    [Fact]
    public void TheEndShowsTheRankingTheResultAndTheLocalRecords()
    {
        // Ten earlier records, p0 with 100 down to p9 with 91, fill the local table before the
        // match, so Bob's score falls outside it.
        for (int i = 0; i < 10; i++)
        {
            GlobalData.nick = "p" + i;
            GlobalData.yourPoints = 100 - i;
            RecordLocal earlier = new RecordLocal();
            earlier.DeserializeRecords();
            earlier.ManageSort();
            earlier.SerializeRecords();
        }
        GlobalData.in10 = false;
        string output = Output(() =>
        {
            StartAIMatch();
            Dice(6, 1);
            Click("cube(Clone)");
            Wait(2);
            Click("finishBtn");
            Wait(1);
        });
        // Output captures what the run writes, including the report that the ad failed to load.
        Assert.Contains("Ad failed to load", output);
        Assert.Equal("Congratulations! Bob, You Win", Find<Text>("result").text);
        Assert.Equal("Bob", GameObject.Find("finish_1").transform.GetChild(1).GetComponent<Text>().text);
        // rank[1] holds Bob with 5 points, the entry score from the single 6 and 1.
        Assert.Equal(new[] { "Bob", "5" }, GlobalData.rank[1]);
        Wait(1.5f);
        Record outside = Find<Record>("record_10");
        Assert.Equal("p0", Find<Record>("record_0").nick.text);
        // Bob's row, record_10, shows "..." as its rank and is tinted yellow at alpha 0.7, while
        // p0's row stays black.
        Assert.Equal("...", outside.rank.text);
        Assert.Equal("Bob", outside.nick.text);
        Assert.Equal(new Color(1, 1, 0, 0.7f).ToString(), outside.nick.color.ToString());
        Assert.Equal(new Color(0, 0, 0, 1).ToString(), Find<Record>("record_0").nick.color.ToString());
        Click("btnHideRecords");
        Wait(1);
        Assert.Null(GameObject.Find("records"));
        // Hiding the records removes them, and modalWindow settles at local x -28.
        Assert.Equal(-28f, GameObject.Find("modalWindow").transform.localPosition.x);
        NoErrors();
    }

    [Fact]
    public void TheFinishButtonEndsTheMatchAtOnce()
    {
        StartAIMatch();
        Click("finishBtn");
        Assert.True(GlobalData.finish);
        // After the finish, a cube click is ignored and both cubes stay 0.
        Click("cube(Clone)");
        Assert.Equal(new[] { 0, 0 }, GlobalData.cubes);
        Wait(1);
        Assert.NotNull(GameObject.Find("modalWindow"));
        NoErrors();
    }

    [Fact]
    public void TheCameraTurnsRoundTheBoardAndTheMapButtonFliesItBack()
    {
        StartAIMatch();
        Vector3 home = At("camera_point_s");
        Click("cameraLeft");
        Wait(1);
        // Turning left moves the camera more than one unit off side s's point.
        Assert.True(Vector3.Distance(home, At("Main Camera")) > 1);
        Put('s', "p_8");
        Dice(4, 2);
        Click("cube(Clone)");
        Click("btnUnitImg_4");
        Wait(1);
        // Once a car is chosen, left is false. The map button then flies the camera back to
        // exactly camera_point_s and disappears.
        Assert.False(GlobalData.left);
        Click("showMapBtn");
        Wait(2);
        Assert.Equal(home, At("Main Camera"));
        Assert.Null(GameObject.Find("showMapBtn"));
        NoErrors();
    }

    [Fact]
    public void PointsFlyToThePanelAndMessagesSlideTheLogPanel()
    {
        StartAIMatch();
        Dice(6, 1);
        Click("cube(Clone)");
        Assert.NotNull(GameObject.Find("flyPoints(Clone)"));
        Wait(2);
        Assert.Null(GameObject.Find("flyPoints(Clone)"));
        Assert.Equal(5, PointsOf("yourPanel"));
        // The hidden height of the log panel is kept. A message raises the panel, and six seconds
        // later the panel is back down and the text is cleared.
        float hidden = At("logPanel").y;
        Actions.DoLogDr("AI Foma out");
        Wait(1);
        Assert.True(At("logPanel").y > hidden);
        // DoLogDr appends a full stop and a space to the message.
        Assert.Equal("AI Foma out. ", Find<Text>("logText").text);
        Wait(6);
        Assert.Equal(hidden, At("logPanel").y);
        Assert.Equal(string.Empty, Find<Text>("logText").text);
        Actions.LOG("log line");
        Assert.Equal("log line", Find<Text>("LOG").text);
        NoErrors();
    }
}
