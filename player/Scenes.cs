// The host's part of the scenes: Unity would load them from scene files; here each is built in
// code with the objects, names, components and field links that the scripts look up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates one scene's objects by name and then links the scripts' fields to them by
/// hand; the dr builder lays its track out from the side tables below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The index k of a side is shared by sides, middle, along and outward, and side letters end
    /// names such as car_s or Image_w.
    /// </summary>
    private static readonly char[] sides = { 's', 'w', 'n', 'e' };
    // For each side: the middle of its edge of the track, the way the cars drive along it, and
    // the outward direction; the track is a square of half-size 6 round the origin.
    private static readonly Vector3[] middle = { new Vector3(0, 0, -6), new Vector3(-6, 0, 0), new Vector3(0, 0, 6), new Vector3(6, 0, 0) };
    /// <summary>
    /// along[k] equals outward[(k + 1) % 4]: on each edge the cars drive toward the next side in s,
    /// w, n, e order, so the south edge runs toward -x and the west edge toward +z.
    /// </summary>
    private static readonly Vector3[] along = { new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1) };
    /// <summary>
    /// outward[k] is middle[k] divided by 6.
    /// </summary>
    private static readonly Vector3[] outward = { new Vector3(0, 0, -1), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0) };

    public static void Register()
    {
        // These names are the ones Engine.Load is given; Host.Start loads logo first.
        Engine.RegisterScene("logo", Logo);
        Engine.RegisterScene("start", Start);
        Engine.RegisterScene("dr", Dr);
    }

    private static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] types)
    {
        // Types are added when the object is made; the parent is set before localPosition, so the
        // position is relative to the parent, or in world space for a root.
        GameObject go = new GameObject(name, types);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = position;
        return go;
    }

    private static GameObject UI(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        // RectTransform goes last in the list, and having it is what makes the cast below hold; x
        // and y become the local position at z 0.
        List<Type> all = new List<Type>(types) { typeof(RectTransform) };
        GameObject go = Obj(name, parent, new Vector3(x, y, 0), all.ToArray());
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    private static Text Label(string name, Transform parent, float x, float y, string text, params Type[] types)
    {
        List<Type> all = new List<Type>(types) { typeof(Text) };
        // Every label is 160 by 30, with Text added after the caller's types.
        Text label = UI(name, parent, x, y, 160, 30, all.ToArray()).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button whose click the PlayAudio on it sounds, as the inspector hooks them.</summary>
    private static GameObject Btn(string name, Transform parent, float x, float y, params Type[] types)
    {
        List<Type> all = new List<Type>(types) { typeof(Image), typeof(Button), typeof(PlayAudio) };
        GameObject go = UI(name, parent, x, y, 80, 40, all.ToArray());
        // The sound listener is added before any listener the caller adds afterwards, so in
        // onClick the sound comes first.
        go.GetComponent<Button>().onClick.AddListener(go.GetComponent<PlayAudio>().PlaySound);
        return go;
    }

    private static void Set(object target, string field, object value)
    {
        // Reaches private fields by name; a wrong name makes GetField return null and the SetValue
        // call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void Logo()
    {
        Obj("logo", null, new Vector3(5, 0, 0), typeof(LogoGo));
        Obj("fadeScreen", null, Vector3.zero, typeof(FadeScreen), typeof(Renderer));
    }

    private static void Start()
    {
        GameObject audio = Engine.Prefab(new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager)));
        // Each public AudioClip field of AudioManager gets an empty clip named after the field, so
        // bg, read below for Options, holds a clip named bg.
        foreach (FieldInfo f in typeof(AudioManager).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(audio.GetComponent<AudioManager>(), new AudioClip { name = f.Name });
            }
        }
        // The Global prefab carries GlobalData and the other shared scripts; its MySounds gets the
        // audio object, and GlobalManager receives the prefab.
        GameObject global = Engine.Prefab(new GameObject("Global", typeof(GlobalData), typeof(ProcessData), typeof(MySounds), typeof(Client), typeof(AdMob)));
        global.GetComponent<MySounds>().audioManager = audio;
        new GameObject("GlobalManager", typeof(GlobalManager)).GetComponent<GlobalManager>().globalPrefab = global;
        new GameObject("AdStart", typeof(AdStart));

        // The menu hangs under this canvas; its StartPosition is linked at the end, once all three
        // objects it needs exist.
        Transform c = UI("canvas", null, 0, 0, 1000, 600, typeof(StartPosition)).transform;

        GameObject aiButton = Btn("AIButton", c, -780, 0, typeof(WithAIGame), typeof(BackAIGame));
        // The AI panel hangs under the AI button, 600 more units out on the same side; the net
        // panel mirrors it on the other side.
        Transform aiPanel = UI("aiPanel", aiButton.transform, -600, 0, 400, 500).transform;
        InputField inputAI = UI("InputNameAI", aiPanel, 0, 150, 200, 30, typeof(InputField)).GetComponent<InputField>();
        Text yourName = Label("yourName", aiPanel, 0, 203, "Input Name");
        Toggle[] toggles = new Toggle[3];
        string[] opponents = { "AI Erema", "AI Stepan", "AI Foma" };
        for (int i = 0; i < 3; i++)
        {
            // Toggle names keep the space, which Host's click takes whole. t is declared inside
            // the loop, so each pair of listeners acts on its own toggle; both drop the bool and
            // run on every change, the opponent change before the sound.
            GameObject t = UI("Toggle_" + opponents[i], aiPanel, -120 + 120 * i, 100, 100, 30, typeof(Toggle), typeof(AddRemoveOpponent), typeof(PlayAudio));
            toggles[i] = t.GetComponent<Toggle>();
            t.GetComponent<AddRemoveOpponent>().toggle = toggles[i];
            toggles[i].onValueChanged.AddListener(on => t.GetComponent<AddRemoveOpponent>().OnMouseDown());
            toggles[i].onValueChanged.AddListener(on => t.GetComponent<PlayAudio>().PlaySound());
        }
        GameObject rot = UI("rot_cont", aiPanel, 0, -40, 200, 200);
        // Seat images go in s, w, n, e order below, left, above and right of rot_cont, 70 units
        // out.
        Vector2[] seats = { new Vector2(0, -70), new Vector2(-70, 0), new Vector2(0, 70), new Vector2(70, 0) };
        for (int i = 0; i < 4; i++)
        {
            GameObject img = UI("Image_" + sides[i], rot.transform, seats[i].x, seats[i].y, 50, 50, typeof(Image), typeof(RotImage));
            img.GetComponent<RotImage>().image = img.GetComponent<Image>();
        }
        // next and previos each drive rot_cont through their own script, with the listener added
        // after Btn's sound.
        GameObject next = Btn("next", aiPanel, 130, -40, typeof(StartRotateImage));
        next.GetComponent<StartRotateImage>().rot_cont = rot;
        next.GetComponent<Button>().onClick.AddListener(next.GetComponent<StartRotateImage>().RotateImage);
        GameObject previos = Btn("previos", aiPanel, -130, -40, typeof(BackStartRotateImage));
        previos.GetComponent<BackStartRotateImage>().rot_cont = rot;
        previos.GetComponent<Button>().onClick.AddListener(previos.GetComponent<BackStartRotateImage>().RotateImage);
        // The arrow prefab's private arrow field points at the prefab itself, and StartGame's
        // private prefabArrow at the same prefab.
        GameObject arrow = Engine.Prefab(UI("ArrowError", null, 0, 0, 30, 20, typeof(Image), typeof(ArrowErrorAnimation)));
        Set(arrow.GetComponent<ArrowErrorAnimation>(), "arrow", arrow);
        GameObject start = Btn("button_start", aiPanel, 80, -200, typeof(StartGame));
        start.GetComponent<StartGame>().yourName = yourName;
        start.GetComponent<StartGame>().inputName = inputAI;
        Set(start.GetComponent<StartGame>(), "prefabArrow", arrow);
        start.GetComponent<Button>().onClick.AddListener(start.GetComponent<StartGame>().OnMouseDown);
        // The back button carries no script; it is bound to BackAIGame.Back further down.
        GameObject back = Btn("button_back", aiPanel, -80, -200);

        GameObject netButton = Btn("NetworkButton", c, 780, 0, typeof(WithNetGame), typeof(ButtonMenu));
        Transform netPanel = UI("netPanel", netButton.transform, 600, 0, 400, 500).transform;
        Text netTitle = Label("InputNameNet", netPanel, 0, 203, "Input Name");
        InputField inputNet = UI("InputFieldNet", netPanel, 0, 150, 200, 30, typeof(InputField)).GetComponent<InputField>();
        Transform netList = UI("netList", netPanel, 0, 0, 300, 200, typeof(OperateNetList)).transform;
        // Four empty name labels, name_s to name_e, stacked from y 60 down to -60 in steps of 40.
        for (int i = 0; i < 4; i++)
        {
            Label("name_" + sides[i], netList, 0, 60 - 40 * i, string.Empty);
        }
        GameObject backNet = Btn("buttonBackNet", netPanel, 0, -200);
        // Reconnect is built with UI rather than Btn, so it has no PlayAudio and makes no click
        // sound.
        GameObject reconnect = UI("Reconnect", netPanel, 0, -150, 120, 40, typeof(Image), typeof(Button), typeof(Reconnect));
        reconnect.GetComponent<Button>().onClick.AddListener(reconnect.GetComponent<Reconnect>().OnMouseDown);

        WithAIGame withAI = aiButton.GetComponent<WithAIGame>();
        withAI.playWithAI = aiButton.GetComponent<Button>();
        withAI.playNet = netButton.GetComponent<Button>();
        aiButton.GetComponent<Button>().onClick.AddListener(withAI.PlayAI);
        BackAIGame backAI = aiButton.GetComponent<BackAIGame>();
        // BackAIGame reuses the two buttons already given to WithAIGame, so both scripts act on
        // the same objects.
        backAI.playWithAI = withAI.playWithAI;
        backAI.playNet = withAI.playNet;
        backAI.panelNet = netPanel.gameObject;
        backAI.inputAI = inputAI;
        backAI.nick = yourName;
        // The toggles map in order: AI Erema to toggleW, AI Stepan to toggleN, AI Foma to toggleE.
        backAI.toggleW = toggles[0];
        backAI.toggleN = toggles[1];
        backAI.toggleE = toggles[2];
        backAI.imageCont = rot.transform;
        back.GetComponent<Button>().onClick.AddListener(backAI.Back);

        WithNetGame withNet = netButton.GetComponent<WithNetGame>();
        withNet.networkButton = netButton.GetComponent<Button>();
        withNet.AIButton = aiButton.GetComponent<Button>();
        withNet.inputName = inputNet;
        withNet.inputNameTitle = netTitle;
        withNet.panelAI = aiPanel.gameObject;
        withNet.panelNet = netPanel.gameObject;
        netButton.GetComponent<Button>().onClick.AddListener(withNet.ShowPlane);
        backNet.GetComponent<Button>().onClick.AddListener(withNet.Back);

        InputName inputName = new GameObject("InputName", typeof(InputName)).GetComponent<InputName>();
        inputName.inputNameAI = inputAI;
        inputName.inputNameNet = inputNet;
        inputName.yourName = yourName;
        // Both listeners ignore the text passed; Host's type command fires onEndEdit, so typing
        // into InputNameAI runs NameCompleteAI.
        inputAI.onEndEdit.AddListener(text => inputName.NameCompleteAI());
        inputNet.onEndEdit.AddListener(text => inputName.NameCompleteNetwork());

        Label("Log", c, 0, -250, string.Empty, typeof(Log));
        // The loading bar's percent label and scrollbar are its own children.
        LoadingBar bar = UI("LoadingBar", c, 0, -200, 400, 30, typeof(LoadingBar)).GetComponent<LoadingBar>();
        bar.percent = Label("percent", bar.transform, 0, 0, string.Empty);
        bar.bar = UI("bar", bar.transform, 0, -20, 400, 10, typeof(Scrollbar)).GetComponent<Scrollbar>();

        // Options is shared with the dr scene, which finds its bg clip another way.
        Options(c, audio.GetComponent<AudioManager>().bg);
        GameObject rules = Btn("rulesButton", c, -440, 260, typeof(Rules));
        rules.GetComponent<Rules>().rulesImage = rules.GetComponent<Image>();
        rules.GetComponent<Button>().onClick.AddListener(rules.GetComponent<Rules>().OnMouseDown);
        // The rules panel sits below the canvas middle and is handed to StartPosition with both
        // mode buttons.
        GameObject rulesPanel = UI("RulesPanel", c, 0, -300, 800, 600, typeof(RulesPanel));

        StartPosition position = c.GetComponent<StartPosition>();
        position.net = netButton;
        position.ai = aiButton;
        position.rules = rulesPanel;
    }

    private static void Options(Transform c, AudioClip bg)
    {
        // The options button and its panel share x, the panel 140 units higher; the volume button
        // is built with UI and so makes no click sound, the quit button with Btn.
        GameObject options = Btn("optionsBtn", c, 440, 260, typeof(Options));
        options.GetComponent<Button>().onClick.AddListener(options.GetComponent<Options>().OnMouseDown);
        GameObject panel = UI("OptionsPanel", c, 440, 400, 80, 120, typeof(OptionsPanel));
        panel.GetComponent<OptionsPanel>().optionsBtn = options;
        GameObject volume = UI("volumeBtn", panel.transform, 0, 0, 40, 40, typeof(Image), typeof(Button), typeof(SwitchVolume));
        volume.GetComponent<SwitchVolume>().bg = bg;
        volume.GetComponent<Button>().onClick.AddListener(volume.GetComponent<SwitchVolume>().OnMouseDown);
        GameObject quit = Btn("quitGameBtn", panel.transform, 0, -50, typeof(QuitGame));
        quit.GetComponent<Button>().onClick.AddListener(quit.GetComponent<QuitGame>().OnMouseDown);
    }

    private static GameObject Panel(string name, Transform parent, float y, string unitImages, GameObject fly)
    {
        // A player panel: holder name, a points label whose Points uses the fly prefab, two die
        // slots cubeEmpty1 and cubeEmpty2, and four car images named prefix plus 1 to 4, so
        // unitImg_ gives unitImg_1 to unitImg_4.
        GameObject panel = UI(name, parent, 0, y, 160, 60, typeof(Image), typeof(MenuPanels));
        MenuPanels menu = panel.GetComponent<MenuPanels>();
        menu.panel = panel.GetComponent<Image>();
        menu.holderName = Label("holderName", panel.transform, 0, 15, string.Empty);
        menu.points = Label("points", panel.transform, 0, -1.3f, "0", typeof(Points));
        menu.points.GetComponent<Points>().prefabText = fly;
        for (int i = 1; i <= 2; i++)
        {
            UI("cubeEmpty" + i, panel.transform, 40 + 20 * i, 0, 20, 20, typeof(Image), typeof(CubeImage));
        }
        for (int i = 1; i <= 4; i++)
        {
            UI(unitImages + i, panel.transform, -75 + 15 * i, -20, 12, 12, typeof(Image), typeof(UnitImage));
        }
        return panel;
    }

    private static GameObject Board(string name, Transform parent, Vector3 position, float heading, params Type[] types)
    {
        GameObject go = Obj(name, parent, position, types);
        // The rotation is set in world space after the position, turning the object about y only.
        go.transform.rotation = Quaternion.Euler(0, heading, 0);
        return go;
    }

    private static float Heading(Vector3 direction)
    {
        // Yaw in degrees from 0 to 360: (0,0,1) gives 0, (1,0,0) gives 90 and (-1,0,0) gives 270.
        return Quaternion.LookRotation(direction).eulerAngles.y;
    }

    /// <summary>Where track plane p_number lies; the numbers rise the way the cars drive.</summary>
    private static Vector3 Track(int number, out int side)
    {
        // Numbers wrap every 48, so 49 lands where 1 would: rel 0, side 0, step 0, the middle of
        // the south edge at (0,0,-6).
        int rel = (number - 1) % 48;
        side = rel / 12;
        int step = rel % 12;
        // Steps 7 to 11 lie past the corner, so they are counted back from the next side's middle:
        // 11 gives rel 10, side 1, step -2, which is (-6,0,-2); 7 stays on side 0 at step 6, the
        // corner (-6,0,-6).
        if (step > 6)
        {
            side = (side + 1) % 4;
            step -= 12;
        }
        return middle[side] + along[side] * step;
    }

    private static void Dr()
    {
        // LoadSceneData is given the container of player panels and the player's own panel.
        GameObject data = new GameObject("LoadSceneData", typeof(LoadSceneData));
        Transform c = UI("canvas", null, 0, 0, 1000, 600).transform;
        GameObject container = UI("conteinerPanel", c, -400, 100, 160, 280);
        GameObject fly = Engine.Prefab(UI("flyPoints", null, 0, 0, 40, 20, typeof(Image), typeof(FlyPoints)));
        // Three opponents' panels at y 100, 35 and -30 use unitImg_ names; the player's panel at
        // -100 uses btnUnitImg_.
        for (int i = 0; i < 3; i++)
        {
            Panel("playerPanel_" + i, container.transform, 100 - 65 * i, "unitImg_", fly);
        }
        GameObject yours = Panel("yourPanel", container.transform, -100, "btnUnitImg_", fly);
        data.GetComponent<LoadSceneData>().conteinerPanel = container;
        data.GetComponent<LoadSceneData>().yourPanel = yours;

        UI("whoseMoveImg", c, 0, 0, 20, 20, typeof(Image), typeof(WhoseMoveImg)).GetComponent<WhoseMoveImg>().contPanel = container;
        GameObject add = Btn("addUnitButton", c, -300, 0, typeof(AddNewUnitBtn));
        add.GetComponent<Button>().onClick.AddListener(add.GetComponent<AddNewUnitBtn>().ClickBtn);
        GameObject showMap = UI("showMapBtn", c, 400, -250, 80, 40, typeof(Image), typeof(Button), typeof(ShowMap));
        showMap.GetComponent<Button>().onClick.AddListener(showMap.GetComponent<ShowMap>().OnMouseDown);
        CameraRotate left = UI("cameraLeft", c, -450, -250, 40, 40, typeof(Image), typeof(CameraRotate)).GetComponent<CameraRotate>();
        CameraRotate right = UI("cameraRight", c, 450, -250, 40, 40, typeof(Image), typeof(CameraRotate)).GetComponent<CameraRotate>();
        LogPanel log = UI("logPanel", c, 0, -20, 400, 40, typeof(Image), typeof(LogPanel)).GetComponent<LogPanel>();
        log.text = Label("logText", log.transform, 0, 0, string.Empty);
        Label("waitText", c, 0, 100, "Waiting for other players", typeof(WaitText));
        GameObject timers = UI("TimerManager", c, 400, 250, 60, 30, typeof(TimerManager));
        // TimerManager's private timerPref is set by reflection to a timer prefab made here.
        Set(timers.GetComponent<TimerManager>(), "timerPref", Engine.Prefab(UI("timer", null, 0, 0, 60, 30, typeof(Text), typeof(Timer))));

        // ModalWindow comes after its rows, so their Points start before its Start hides them.
        GameObject modal = UI("modalWindow", c, -28, 0, 300, 300, typeof(Image));
        Label("modalTitle", modal.transform, 0, 130, "Result");
        UI("modalBg", modal.transform, 0, 0, 300, 300, typeof(Image));
        Label("result", modal.transform, 0, 100, string.Empty);
        for (int i = 1; i <= 4; i++)
        {
            // Four result rows at y 20, -20, -60 and -100, each with place, name and finishPoints
            // labels; the Points on finishPoints share the fly prefab.
            Transform finish = UI("finish_" + i, modal.transform, 0, 60 - 40 * i, 280, 30).transform;
            Label("place", finish, -100, 0, string.Empty);
            Label("name", finish, 0, 0, string.Empty);
            Label("finishPoints", finish, 100, 0, string.Empty, typeof(Points)).GetComponent<Points>().prefabText = fly;
        }
        modal.AddComponent<ModalWindow>();
        GameObject finishBtn = Btn("finishBtn", c, 450, 250, typeof(Finish));
        finishBtn.GetComponent<Finish>().modal = modal;
        finishBtn.GetComponent<Button>().onClick.AddListener(finishBtn.GetComponent<Finish>().OnMouseDown);
        Transform records = UI("records", c, 200, 0, 300, 400, typeof(RecordsManager)).transform;
        // Eleven record rows, 0 to 10, from y 180 down to -150 in steps of 33.
        for (int i = 0; i <= 10; i++)
        {
            Record row = UI("record_" + i, records, 0, 180 - 33 * i, 300, 30, typeof(Record)).GetComponent<Record>();
            row.rank = Label("rank", row.transform, -120, 0, string.Empty);
            row.nick = Label("nick", row.transform, 0, 0, string.Empty);
            row.points = Label("points", row.transform, 120, 0, string.Empty);
        }
        GameObject hide = UI("btnHideRecords", records, 0, -190, 80, 30, typeof(Image), typeof(Button), typeof(BtnHideRecords));
        hide.GetComponent<Button>().onClick.AddListener(hide.GetComponent<BtnHideRecords>().OnMoudeDown);
        MySounds sounds = UnityEngine.Object.FindObjectOfType<MySounds>();
        // When no MySounds is found, Options gets a null bg clip.
        Options(c, sounds == null ? null : sounds.audioManager.GetComponent<AudioManager>().bg);
        Label("LOG", c, 0, 280, string.Empty);

        // Track planes go under cont_plane and cars under cont_unit.
        new GameObject("field");
        Transform planes = new GameObject("cont_plane").transform;
        Transform units = new GameObject("cont_unit").transform;
        int side;
        // Numbers 2 to 49 cover all 48 positions once, with p_49 at the middle of the south edge
        // where number 1 would be; each plane faces the way cars drive on its side.
        for (int n = 2; n <= 49; n++)
        {
            Vector3 p = Track(n, out side);
            Board("p_" + n, planes, p, Heading(along[side]), typeof(Plane), typeof(Renderer));
        }
        for (int k = 0; k < 4; k++)
        {
            Vector3 m = middle[k];
            float inward = Heading(-outward[k]);
            // Three z_ planes per side share the numbers 12k+4 to 12k+6 with track planes and lie
            // one unit outside them: for south, z_4 to z_6 at x -3 to -5, z -7.
            for (int n = 12 * k + 4; n <= 12 * k + 6; n++)
            {
                Board("z_" + n, planes, Track(n, out side) + outward[k], Heading(along[k]), typeof(Plane), typeof(Renderer));
            }
            // Home planes run from the edge middle toward the centre, one to five units in, facing
            // inward; south numbers them from 50, that is 12·4+2, the others from 14, 26 and 38.
            int home = 12 * (k == 0 ? 4 : k) + 2;
            for (int i = 0; i < 5; i++)
            {
                Board("h_" + (home + i), planes, m - outward[k] * (i + 1), inward, typeof(Plane), typeof(Renderer));
            }
            // Corner numbers are 7, 19, 31 and 43, the planes at the square's corners; the d_
            // plane sits halfway between the planes four before and four after, for south
            // (-2,0,-6) and (-6,0,-2) giving (-4,0,-4), and faces along the next side.
            int corner = 12 * k + 7;
            Board("d_" + corner, planes, (Track(corner - 4, out side) + Track(corner + 4, out side)) / 2, Heading(along[(k + 1) % 4]), typeof(Plane), typeof(Renderer));
            for (int i = 1; i <= 4; i++)
            {
                // Four start planes and four cars stand 2 to 5 units outside the edge middle; all
                // four cars of a side share the name car_s and differ only by tags 1 to 4.
                Board(sides[k] + "_" + i, planes, m + outward[k] * (1 + i), inward, typeof(Plane), typeof(Renderer));
                Board("car_" + sides[k], units, m + outward[k] * (1 + i), inward, typeof(Unit)).tag = i.ToString();
            }
            // The garage stands 6 units out, one beyond the last car; its door is stretched 100
            // times on y.
            Transform garage = Board("garage_" + sides[k], null, m + outward[k] * 6, inward).transform;
            Obj("door", garage, Vector3.zero, typeof(Garage)).transform.localScale = new Vector3(1, 100, 1);
            // Gates mark both ends of the z_ stretch, 1.5 units outside the track.
            foreach (int gate in new[] { 12 * k + 4, 12 * k + 6 })
            {
                Obj("gate_" + gate, null, Track(gate, out side) + outward[k] * 1.5f, typeof(ZonaGates));
            }
            // Plank barriers go half a unit inside the track at 12k+3 and 12k+11; 12k+11 lies on
            // the next edge, for south at (-6,0,-2).
            foreach (int jump in new[] { 12 * k + 3, 12 * k + 11 })
            {
                Obj("plankBarrier_" + jump, null, Track(jump, out side) - outward[k] * 0.5f, typeof(Barriers));
            }
            Vector3 cp = Track(corner, out side);
            // The two corner doors share the corner plane's x and z and differ only in height,
            // just below and just above it.
            Obj("l_" + corner, null, new Vector3(cp.x, -0.05f, cp.z), typeof(CornerDoor));
            Obj("r_" + corner, null, new Vector3(cp.x, 0.05f, cp.z), typeof(CornerDoor));
            // The centre number is the plane at the edge middle: 13, 25 and 37, and 49 for south
            // since there is no p_1.
            int centre = k == 0 ? 49 : 12 * k + 1;
            Obj("traffic_" + centre, null, m + outward[k] * 0.7f, typeof(TrafficLight), typeof(Renderer));
            Transform path = Board("conusPath_" + centre, null, m - outward[k] * 0.5f, Heading(along[k]), typeof(ConusPath)).transform;
            // Five nodes along the path's local x; all three cones start at the world position of
            // child 4, the last node, at x -0.238.
            float[] nodes = { 0.712f, 0.4003f, 0.237f, 0.0738f, -0.238f };
            foreach (float x in nodes)
            {
                Obj("node", path, new Vector3(x, 0, 0), typeof(Renderer));
            }
            Transform cones = new GameObject("contConus_" + centre).transform;
            for (int i = 0; i < 3; i++)
            {
                Obj("conus", cones, path.GetChild(4).position, typeof(Conus));
            }
        }
        new GameObject("GarageManager", typeof(GarageManager));
        new GameObject("ConusManager", typeof(ConusManager));
        new GameObject("ai", typeof(AI));

        CameraFly camera = Obj("Main Camera", null, new Vector3(0, 15, -20), typeof(CameraFly)).GetComponent<CameraFly>();
        for (int k = 0; k < 4; k++)
        {
            // Camera points stand 2.3 times as far out as each edge middle and 8 up, facing the
            // origin: south gets (0,8,-13.8).
            Vector3 point = middle[k] * 2.3f + Vector3.up * 8;
            Obj("camera_point_" + sides[k], null, point).transform.rotation = Quaternion.LookRotation(-point);
        }
        camera.dinamicCameraPoint = new GameObject("dinamicCameraPoint");
        camera.showMapBtn = showMap.GetComponent<Button>();
        // One cameraRotate object is shared by the camera and both rotate buttons, which also get
        // the camera object.
        camera.cameraRotate = new GameObject("cameraRotate");
        left.cameraRotate = right.cameraRotate = camera.cameraRotate;
        left.cameraMain = right.cameraMain = camera.gameObject;
        new GameObject("targetLook", typeof(TargetLook));

        // The cube prefab goes to CubesManager, which stands at (0,2,-8); DropCubes gets an empty
        // image array.
        GameObject cube = Engine.Prefab(new GameObject("cube", typeof(Cubes), typeof(Renderer)));
        new GameObject("DropCubes", typeof(DropCubes)).GetComponent<DropCubes>().cubeImage = new Image[0];
        Obj("CubesManager", null, new Vector3(0, 2, -8), typeof(CubesManager)).GetComponent<CubesManager>().cubePrefab = cube;
        new GameObject("HammerManager", typeof(HammerManager)).GetComponent<HammerManager>().hammerPrefab = Engine.Prefab(new GameObject("hammer", typeof(Hammer)));
        new GameObject("RocketManager", typeof(RocketManager)).GetComponent<RocketManager>().rocketPrefab = Engine.Prefab(new GameObject("rocket", typeof(Rocket)));
        FxManager fx = new GameObject("FxManager", typeof(FxManager)).GetComponent<FxManager>();
        fx.explosionPref = Engine.Prefab(new GameObject("explosion", typeof(FxEffect)));
        fx.dustPref = Engine.Prefab(new GameObject("dust", typeof(FxEffect)));
        fx.smokePref = Engine.Prefab(new GameObject("smoke", typeof(FxEffect)));
        // This is the indicator Host reports as marked; its wheel is a plain child at its centre.
        GameObject indicator = Obj("EndPointIndicator", null, new Vector3(0, 0.1f, 0), typeof(EndPointIndicator), typeof(Renderer), typeof(EndPointRotate));
        indicator.GetComponent<EndPointRotate>().wheel = Obj("wheel", indicator.transform, Vector3.zero);
        new GameObject("SelectLight", typeof(SelectLight));
        Obj("SelectPlane", null, new Vector3(0, 0.05f, 0), typeof(SelectPlane));
    }
}
