/*
 * Exercises networked play. The game client under test runs alongside a server started in the test
 * (`StartServer`), with other players as `RawPlayer` sockets that send named messages and wait for
 * them with `Expect`. Each test checks results through `GlobalData` and scene objects, and
 * `WaitFor` polls until the client catches up. `StartMatch` brings a two-seat match to the point
 * where both players are ready, and most tests begin there. Raw players sit in `using` blocks so
 * that leaving the block disconnects them. `NoErrors` runs last.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetTests : NetTest
{
    /// <summary>Ann here at s and Bob over a raw socket at w, in the match until both are ready.</summary>
    private RawPlayer StartMatch()
    {
        // With two seats, Bob joining after Ann fills the server, so Bob's next message is
        // `start`.
        StartServer(2);
        Join("Ann");
        Seated('s', "Ann");
        RawPlayer bob = new RawPlayer(server.Port, "Bob");
        bob.Expect("start");
        // Bob sends `ready` only once the client has loaded the match scene, shown by `waitText`
        // or an already started game.
        WaitFor(() => GlobalData.startGame || GameObject.Find("waitText") != null);
        bob.Send("ready");
        // Bob waits for a `ready` message in return before the test waits for the client to set
        // `startGame`.
        bob.Expect("ready");
        WaitFor(() => GlobalData.startGame);
        return bob;
    }

    [Fact]
    public void TheLobbyConnectsListsThePlayersAndGoesBack()
    {
        // The port is chosen before any server exists, so the first join fails and the later
        // server can be started on the same port.
        int port = FreePort();
        GlobalData.host = "127.0.0.1";
        GlobalData.port = port;
        Join("Ann");
        Assert.Equal("No connection to the server", Text("Log"));
        Assert.NotNull(GameObject.Find("Reconnect"));
        // Three seats keep the lobby open after Bob joins, so the test can watch him arrive and
        // leave without a match starting.
        StartServer(3, port);
        Click("Reconnect");
        Seated('s', "Ann");
        // Once the player is seated, the network name input is no longer in the scene.
        Assert.Null(GameObject.Find("InputFieldNet"));
        using (RawPlayer bob = new RawPlayer(port, "Bob"))
        {
            Seated('w', "Bob");
            Assert.Equal("Player Bob connected to the game", Text("Log"));
        }
        // Leaving the `using` block disconnects Bob, which clears his `w` seat name and logs `Bob
        // out`.
        WaitFor(() => Text("name_w") == string.Empty);
        Assert.Equal("Bob out", Text("Log"));
        Click("buttonBackNet");
        // Going back stops the client and empties every seat name in `playersSide`.
        Assert.False(Object.FindObjectOfType<Client>().start);
        Assert.All(GlobalData.playersSide.Values, nick => Assert.Equal(string.Empty, nick));
        NoErrors();
    }

    [Fact]
    public void TheServersStartCountsDownLoadsTheMatchAndWaitsForEveryone()
    {
        StartServer(2);
        Join("Ann");
        Seated('s', "Ann");
        using (RawPlayer bob = new RawPlayer(server.Port, "Bob"))
        {
            bob.Expect("start");
            // The countdown text appears between `start` and the load of the `dr` scene.
            WaitFor(() => Text("Log") == "The game starts in 3");
            WaitFor(() => Engine.sceneName == "dr");
            Assert.Equal(new[] { 's', 'w' }, GlobalData.playersSide.Keys.ToArray());
            // The first player panel holds the opponent, Bob, not Ann.
            Assert.Equal("Bob", Find<MenuPanels>("playerPanel_0").holderName.text);
            WaitFor(() => GameObject.Find("waitText") != null);
            // The match waits on `waitText` until every raw player has sent `ready`.
            Assert.False(GlobalData.startGame);
            bob.Send("ready");
            WaitFor(() => GlobalData.startGame);
            Assert.Null(GameObject.Find("waitText"));
            Assert.Equal("Ann", GlobalData.whoseMoveName);
            Wait(0.1f);
            // A new turn's timer shows 30 seconds.
            Assert.Equal("30", Find<Text>("timer(Clone)").text);
        }
        NoErrors();
    }

    [Fact]
    public void TurnsGoThroughTheServerAndTheTimerCountsThem()
    {
        using (RawPlayer bob = StartMatch())
        {
            // The scripted dice roll 6 and then 1; the 6 is what the `cubes` message carries at
            // index 1.
            Dice(6, 1);
            Click("cube(Clone)");
            JsonElement cubes = bob.Expect("cubes");
            Assert.Equal("6", cubes[1].GetString());
            WaitFor(() => GlobalData.playerActiveUnits['s'].Count == 1);
            Wait(2);
            Unit car = GlobalData.playerActiveUnits['s'][0].GetComponent<Unit>();
            // The new car enters on `p_49`, which is plane 49 counted from side `s`.
            Assert.Equal("p_49", car._onPlane.name);
            Click("btnUnitImg_1");
            // Choosing a car sends `choise` with the car's id at index 1.
            Assert.Equal(car.id.ToString(), bob.Expect("choise")[1].GetString());
            WaitFor(() => GlobalData.unitChoised == car.gameObject);
            Click("p_2");
            bob.Expect("move");
            bob.Expect("next");
            // Only one `next` is sent for the move; a second would arrive within half a second.
            Assert.Throws<System.TimeoutException>(() => bob.Expect("next", 0.5));
            WaitFor(() => GlobalData.whoseMoveName == "Bob");
            Assert.Equal("p_2", car._onPlane.name);
            Assert.Null(GameObject.Find("cube(Clone)"));
            // During Bob's turn, clicking a unit leaves `unitChoised` null, as asserted below.
            Click("btnUnitImg_1");
            Assert.Equal(new Color(0, 0, 0, 1).ToString(), Find<Text>("timer(Clone)").color.ToString());
            // The timer text is black until the count reaches 4, then it turns red.
            WaitFor(() => Find<Text>("timer(Clone)").text == "4");
            Assert.Null(GlobalData.unitChoised);
            Assert.Equal(new Color(1, 0, 0, 1).ToString(), Find<Text>("timer(Clone)").color.ToString());
            // Bob's `next` resets the timer to 30.
            bob.Send("next");
            WaitFor(() => Find<Text>("timer(Clone)").text == "30");
            bob.Send("cubes", "3", "2");
            bob.Send("next");
            WaitFor(() => GlobalData.whoseMoveName == "Ann");
        }
        NoErrors();
    }

    [Fact]
    public void ALeftTurnRunsOutAndTheThirdTimeoutEndsThePlayersMatch()
    {
        using (RawPlayer bob = StartMatch())
        {
            Dice(3, 2);
            // Waiting past the 30-second timer makes the turn time out. Bob receives `timer`,
            // `inactive` becomes 1, and the dice are rolled for Ann with the scripted 3 sent to
            // Bob.
            Wait(31);
            bob.Expect("timer");
            Assert.Equal(1, GlobalData.inactive);
            Assert.Equal("3", bob.Expect("cubes")[1].GetString());
            WaitFor(() => GlobalData.whoseMoveName == "Bob");
            bob.Send("cubes", "3", "2");
            bob.Send("next");
            WaitFor(() => GlobalData.whoseMoveName == "Ann");
            // Setting `inactive` to 2 makes the next timeout the third, which ends Ann's match.
            GlobalData.inactive = 2;
            Wait(31);
            Assert.True(GlobalData.finish);
            bob.Expect("timer");
        }
        NoErrors();
    }

    [Fact]
    public void APlayerWhoLeavesLosesCarsAndPanelAndTheTurnPassesOn()
    {
        // Three seats, so Cid's join is the one that brings `start`.
        StartServer(3);
        Join("Ann");
        Seated('s', "Ann");
        RawPlayer bob = new RawPlayer(server.Port, "Bob");
        Seated('w', "Bob");
        using (RawPlayer cid = new RawPlayer(server.Port, "Cid"))
        {
            cid.Expect("start");
            WaitFor(() => GameObject.Find("waitText") != null);
            bob.Send("ready");
            cid.Send("ready");
            WaitFor(() => GlobalData.startGame);
            Dice(3, 2);
            Click("cube(Clone)");
            // Rolling 3 and 2 with no car on the track passes the turn, which Cid sees as `next`.
            cid.Expect("next");
            WaitFor(() => GlobalData.whoseMoveName == "Bob");
            bob.Send("cubes", "6", "1");
            // Bob's 6 and 1 put one of his cars on the track, so his leaving has a car to take
            // back.
            WaitFor(() => GlobalData.playerActiveUnits['w'].Count == 1 && Cars('w').Any(u => u._onPlane != null));
            // Disposing Bob disconnects him mid-turn. The turn passes to Cid, every car of `w`
            // returns to `wait`, and Bob's panel is removed, while Ann and Cid play on.
            bob.Dispose();
            cid.Expect("next");
            WaitFor(() => GlobalData.whoseMoveName == "Cid");
            Assert.DoesNotContain(Cars('w'), u => u._status != "wait");
            Assert.DoesNotContain(Object.FindObjectsOfType<MenuPanels>(), p => p.holderName.text == "Bob");
            Assert.False(GlobalData.finish);
        }
        // When Cid disconnects, Ann is the only player left and the match finishes.
        WaitFor(() => GlobalData.finish);
        NoErrors();
    }

    [Fact]
    public void WhenTheServerGoesAwayTheMatchEndsWithConnectionLost()
    {
        using (RawPlayer bob = StartMatch())
        {
            // Stopping the server ends the match, and the result text reports the lost connection.
            server.Stop();
            WaitFor(() => GlobalData.finish);
            Wait(1);
            Assert.Equal("Connection lost!", Find<Text>("result").text);
        }
        NoErrors();
    }

    [Fact]
    public void TheRecordsComeFromTheServerAndTheClientCloses()
    {
        using (RawPlayer bob = StartMatch())
        {
            // Bob asks for records with 40 points; the reply's third element is `0`.
            bob.Send("records", "40");
            Assert.Equal("0", bob.Expect("records")[2].GetString());
            Click("finishBtn");
            // The records scene shows Bob as the nick, with Ann in `record_1` highlighted yellow
            // at 0.7 alpha.
            WaitFor(() => Text("nick") == "Bob" && GameObject.Find("record_1").GetComponent<Record>().nick.text == "Ann");
            Record ann = Find<Record>("record_1");
            Assert.Equal(new Color(1, 1, 0, 0.7f).ToString(), ann.nick.color.ToString());
            Assert.False(Object.FindObjectOfType<Client>().start);
        }
        NoErrors();
    }
}
