/*
 * Checks game rules inside a running match against the computer: track numbers counted from each
 * side's start, the turn order among remaining sides, a full zone pushing a car out, and
 * `Messenger` listeners changing during a broadcast.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : SceneTest
{
    [Fact]
    public void EverySideCountsTheTrackFromItsOwnStartPlane()
    {
        StartAIMatch();
        GameObject probe = GameObject.Find("p_2");
        Plane plane = probe.GetComponent<Plane>();
        (char side, string name, int rel)[] cases =
        {
            ('s', "p_49", 49), ('s', "p_2", 2), ('s', "h_50", 50),
            ('w', "p_13", 49), ('w', "p_14", 2), ('w', "p_2", 38), ('w', "h_14", 50),
            ('n', "p_25", 49), ('n', "p_12", 36), ('n', "h_30", 54),
            ('e', "p_37", 49), ('e', "p_36", 48), ('e', "h_38", 50),
        };
        foreach ((char side, string name, int rel) in cases)
        {
            // `RotateField` counts from the side whose move it is, so each case sets that side
            // first. For example, `p_14` is plane 2 for `w` and `p_13` is 49.
            GlobalData.whoseMoveSide = side;
            Assert.Equal(rel, plane.RotateField(GameObject.Find(name)));
        }
    }

    [Fact]
    public void TheTurnGoesRoundTheSidesStillPlaying()
    {
        // Switching off `AI Erema` leaves the sides `s`, `n` and `e`.
        StartAIMatch("Bob", "AI Erema");
        Assert.Equal(new[] { 's', 'n', 'e' }, GlobalData.playersSide.Keys.ToArray());
        string order = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            Actions.FindNameSide();
            order += GlobalData.whoseMoveSide;
        }
        // From `s`, four calls go n, e, s, n, so the name ends as the `n` player.
        Assert.Equal("nesn", order);
        Assert.Equal("AI Stepan", GlobalData.whoseMoveName);
    }

    [Fact]
    public void AFullZonePushesItsLastCarOutStrikingWhatStandsThere()
    {
        StartAIMatch();
        Unit car = Put('s', "p_2");
        Unit[] zone = { Put('w', "z_4", "zona"), Put('w', "z_5", "zona"), Put('w', "z_6", "zona") };
        Unit own = Put('s', "p_6");
        // Dice of 2 and 1 let the car on `p_2` reach `p_4`, as the next assertion checks.
        Dice(2, 1);
        Click("cube(Clone)");
        Assert.Equal("p_4", car._enablePlane.name);
        Click("btnUnitImg_4");
        Click("p_4");
        Wait(5);
        // Each zone car moves up one place, and the last one leaves onto `p_6` with status `go`.
        // The car that was there returns to `wait` at its start plane, and the moved car ends on
        // `z_4`.
        Assert.Equal(new[] { "z_5", "z_6", "p_6" }, zone.Select(u => u._onPlane.name).ToArray());
        Assert.Equal("go", zone[2]._status);
        Assert.Equal("wait", own._status);
        Assert.Equal("z_4", car._onPlane.name);
        Assert.Equal(GameObject.Find("s_" + own.tag).transform.position, own.transform.position);
        NoErrors();
    }

    [Fact]
    public void ListenersMayChangeDuringABroadcastAndAMissingOneIsAnErrorOnlyWhenRequired()
    {
        int calls = 0;
        Callback second = () => calls += 10;
        Callback first = null;
        first = () =>
        {
            calls++;
            // `first` removes itself while its own broadcast runs. `second` is still called that
            // time, and only `second` runs on the next broadcast: 1 + 10 + 10 = 21.
            Messenger.RemoveListener("E", first);
        };
        Messenger.AddListener("E", first);
        Messenger.AddListener("E", second);
        Messenger.Broadcast("E");
        Messenger.Broadcast("E");
        Assert.Equal(21, calls);
        string said = null;
        Messenger<string>.AddListener("LOG", text => said = text);
        Messenger<string>.Broadcast("LOG", "hello");
        Assert.Equal("hello", said);
        Messenger.Broadcast("NOBODY");
        // A broadcast with no listener passes silently unless `REQUIRE_LISTENER` is given.
        Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("NOBODY", MessengerMode.REQUIRE_LISTENER));
    }
}
