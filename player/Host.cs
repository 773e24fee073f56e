// The host's part of the program: what Unity's player does with input. It runs frames and turns
// typed commands into the clicks, typing and scrolling the scripts would get from a screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Commands name objects in the current scene and find them with GameObject.Find, so a name works
/// only while that object is there and active; fast, set by Program before Start, is the only state
/// kept here.
/// </summary>
public static class Host
{
    /// <summary>Frames run as fast as they can instead of at the clock's pace.</summary>
    public static bool fast;

    public static void Start()
    {
        // The builders are registered before the first load, which asks for one of them by name.
        Scenes.Register();
        Engine.Load("logo");
    }

    /// <summary>Runs one command line; returns what it prints, or null to stop.</summary>
    public static string Execute(string line)
    {
        // Splitting at most once keeps the rest of the line whole as the argument: "click
        // Toggle_AI Erema" gives the command click and the name Toggle_AI Erema, space included.
        string[] parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "":
                return string.Empty;
            case "click":
                bool clicked = Click(arg);
                // A frame runs after the handlers even when nothing was found, so the next look
                // sees the state that frame left.
                Engine.Frame();
                return clicked ? string.Empty : "no active object named " + arg;
            case "type":
                // The argument splits once more: in "type InputNameAI Ann Lee" the field is
                // InputNameAI and the text Ann Lee; with no text the field is set to empty. No
                // frame runs after typing.
                string[] field = arg.Split(' ', 2);
                return Type(field[0], field.Length > 1 ? field[1] : string.Empty) ? string.Empty : "no input field named " + field[0];
            case "scroll":
                // Invariant culture makes "0.5" parse the same on every locale; an argument that
                // is not a number throws here, as Execute catches nothing.
                Engine.SetScroll(float.Parse(arg, CultureInfo.InvariantCulture));
                Engine.Frame();
                return string.Empty;
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return string.Empty;
            case "look":
                return Look();
            case "quit":
                return null;
            default:
                return "commands: click NAME, type NAME TEXT, scroll AMOUNT, wait SECONDS, look, quit";
        }
    }

    public static void Wait(float seconds)
    {
        // Game time and real time are both measured from here: ahead is how many milliseconds game
        // time has run past real time, and only that much is slept. Example: game time has moved
        // 50 ms while 30 ms really passed, so 20 ms is slept; with fast set nothing is slept.
        Stopwatch clock = Stopwatch.StartNew();
        // The small margin ends the loop when Time.time stops a hair short of the target; a zero
        // or negative wait runs no frame at all.
        double end = Time.time + seconds - 1e-4;
        double begin = Time.time;
        while (Time.time < end && !Engine.quitRequested)
        {
            Engine.Frame();
            double ahead = (Time.time - begin) * 1000 - clock.ElapsedMilliseconds;
            if (!fast && ahead > 0)
            {
                Thread.Sleep((int)ahead);
            }
        }
    }

    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return false;
        }
        try
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            // A Button wins over a Toggle on the same object; a button that is not interactable
            // does nothing, yet the click still counts as found.
            if (button != null)
            {
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
            }
            else if (toggle != null)
            {
                // A toggle's click is a flip of isOn, whatever its state.
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                // Objects with neither get what a pointer press would give: OnMouseDown on each
                // script through Engine.Call, then every pointer-down handler.
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    Engine.Call(mb, "OnMouseDown");
                }
                foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(new PointerEventData());
                }
            }
        }
        catch (Exception e)
        {
            // A throwing handler is reported, and the command still answers as found, since the
            // object existed.
            Engine.Report(e);
        }
        return true;
    }

    public static bool Type(string name, string text)
    {
        GameObject go = GameObject.Find(name);
        InputField input = go == null ? null : go.GetComponent<InputField>();
        if (input == null)
        {
            return false;
        }
        try
        {
            input.text = text;
            // onEndEdit is invoked by hand with the new text, as a finished edit would.
            input.onEndEdit.Invoke(text);
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
        return true;
    }

    /// <summary>The screen in words: texts, cars, dice and buttons.</summary>
    public static string Look()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + Engine.sceneName);
        // Seats print only on the start scene once the side table exists, as pairs like s=Ann,
        // with - for an empty name and (off) for a side among the inactive players.
        if (Engine.sceneName == "start" && GlobalData.playersSide != null)
        {
            sb.Append("seats:");
            foreach (KeyValuePair<char, string> seat in GlobalData.playersSide)
            {
                bool off = AddRemoveOpponent.inactivePlayers != null && AddRemoveOpponent.inactivePlayers.Contains(seat.Key);
                sb.Append(' ').Append(seat.Key).Append('=').Append(seat.Value == string.Empty ? "-" : seat.Value).Append(off ? " (off)" : string.Empty);
            }
            sb.AppendLine();
        }
        if (GlobalData.startGame)
        {
            sb.AppendLine("turn: " + GlobalData.whoseMoveName + " (" + GlobalData.whoseMoveSide + ")");
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.text != string.Empty)
            {
                sb.AppendLine("text " + text.name + ": " + text.text.Replace("\n", " "));
            }
        }
        foreach (Unit unit in UnityEngine.Object.FindObjectsOfType<Unit>())
        {
            // A car reports the plane it records itself on, else the plane found under its
            // position.
            sb.AppendLine("car " + unit.name + " tag " + unit.tag + " status " + unit._status + " on " + (unit._onPlane != null ? unit._onPlane.name : PlaneUnder(unit.transform.position)));
        }
        EndPointIndicator indicator = UnityEngine.Object.FindObjectOfType<EndPointIndicator>();
        if (indicator != null)
        {
            sb.AppendLine("marked: " + PlaneUnder(indicator.transform.position));
        }
        foreach (CubeImage die in UnityEngine.Object.FindObjectsOfType<CubeImage>())
        {
            Sprite face = die.GetComponent<Image>().sprite;
            // A face named cubes_0 counts as blank; any other prints its suffix, so cubes_5 on
            // cubeEmpty1 of playerPanel_0 reads "die playerPanel_0/cubeEmpty1: 5".
            if (face != null && face.name != "cubes_0")
            {
                sb.AppendLine("die " + die.transform.parent.name + "/" + die.name + ": " + face.name.Substring("cubes_".Length));
            }
        }
        // Any number of Cubes objects adds this one fixed line.
        if (UnityEngine.Object.FindObjectsOfType<Cubes>().Length > 0)
        {
            sb.AppendLine("dice to roll: cube(Clone)");
        }
        StringBuilder buttons = new StringBuilder();
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (button.interactable)
            {
                buttons.Append(' ').Append(button.name);
            }
        }
        // Only interactable buttons are listed, and this last line ends without a newline.
        sb.Append("buttons:").Append(buttons);
        return sb.ToString();
    }

    private static string PlaneUnder(Vector3 position)
    {
        // The first plane within 0.3 on both x and z wins, height ignored; - means none is that
        // close.
        foreach (Plane plane in UnityEngine.Object.FindObjectsOfType<Plane>())
        {
            Vector3 p = plane.transform.position;
            if (Math.Abs(p.x - position.x) < 0.3f && Math.Abs(p.z - position.z) < 0.3f)
            {
                return plane.name;
            }
        }
        return "-";
    }
}
