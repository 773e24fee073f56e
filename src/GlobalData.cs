/*
 * Holds the game's shared state as static fields, plus the names of Messenger events. GameEvent is
 * only a set of string constants that senders and listeners must match exactly. GlobalData keeps
 * the dice values, whose turn it is, per-side unit lists, scores and settings, and other scripts
 * read and write them directly. Its Awake creates the collections keyed by the side letters 's',
 * 'w', 'n' and 'e', so it must run before code indexes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameEvent : MonoBehaviour
{
    public const string UNIT_SELECTED = "UNIT_SELECTED";
    public const string SHOW_DROP_CUBE_BTN = "SHOW_DROP_CUBE_BTN";
    public const string NEXT_MOVE = "NEXT_MOVE";
    public const string AI_MOVE = "AI_MOVE";
    public const string MOVE_DONE = "MOVE_DONE";
    public const string SHOW_ADD_BTN = "SHOW_ADD_BTN";
    public const string UNIT_INDICATOR = "UNIT_INDICATOR";
    public const string SHOW_MAP = "SHOW_MAP";
    public const string START_CLIENT = "START_CLIENT";
    public const string CONNECTION_OK = "CONNECTION_OK";
    public const string WRONG_UNIT = "WRONG_UNIT";
    public const string SHOW_RECORDS = "SHOW_RECORDS";
    public const string HIDE_RECORDS = "HIDE_RECORDS";
    public const string NET_DROP = "NET_DROP";
    public const string BEGAN = "BEGAN";
    public const string LOG = "LOG";
    public const string WAIT = "WAIT";
    public const string RECONNECT = "RECONNECT";
}
public class GlobalData: MonoBehaviour
{
    /// <summary>
    /// Delay in seconds used by CubeImage and Finish before their next step.
    /// </summary>
    public static float waitTime = 0.7f;
    public static float canvasHeight = 0;
    public static float canvasWidth = 0;
    public static int port = 9927;
    public static string host = "203.0.113.10";
    public static bool nextUnit;
    public static int onceAgain;
    public static string nick;
    public static int numberMoves;
    public static int idUnit = 16;
    public static GameObject unitChoised = null;
    /// <summary>
    /// The two dice of the current roll; index 0 is shown by the left die and by the cubeEmpty1
    /// image.
    /// </summary>
    public static int[] cubes;
    public static char whoseMoveSide;

    public static string whoseMoveName;
    public static bool startGame;
    public static Dictionary<char, Color> panelColor;
    /// <summary>
    /// Two slots for the dice images on a panel, filled by MenuPanels.SetCubeImagePosition and
    /// emptied by CubeImage.DestroyCubeImage.
    /// </summary>
    public static Transform[] cubeImageToDel;

    public static bool modeGameAI;

    public static bool path;
    public static Dictionary<string, int> points;
    public static List<GameObject> zona;
    public static Queue<object> queue;
    //Доступное количество игроков в сетевой игре 
    public static int numberNetPlayers; // 1, 2, 3
	public static bool conusGo;
	public static bool conusOpen;
	public static int curNumber;
	public static bool finish;
	public static int yourPoints;
	/// <summary>
	/// true when the player's points put them in the top ten records.
	/// </summary>
	public static bool in10;
	/// <summary>
	/// Incremented by each AudioManager in Awake to give it its idSound.
	/// </summary>
	public static int countSounds; // колличества звука
	public static bool doAction;
	public static bool click;
    public static int inactive;// ограничение бездействия
    public static bool volume = true; // звук в основном меню
    public static bool beganMatch; // начали матч
    public static bool left; // the camera turns left
    public static bool right; // the camera turns right
    public static bool lost; // the connection to the server is lost
	public static Dictionary<char, string> playersSide;
	public static Dictionary<char, int> atHome;
	public static Dictionary<char, List<GameObject>> playerActiveUnits;
	public static Dictionary<char, int> centrPlane;
	/// <summary>
	/// Final standings filled by Finish.Rank with keys from 1, each value holding a name and a
	/// score as strings.
	/// </summary>
	public static Dictionary<int, string[]> rank;


    /// <summary>
    /// Reassigns nick and every collection, so anything stored in them before this Awake runs is
    /// dropped.
    /// </summary>
    private void Awake()
    {
        nick = "3???3";

		// Panel colours at 0.7 alpha: yellow, green, blue and red for s, w, n and e.
		panelColor = new Dictionary<char, Color>();
        panelColor.Add('s', new Color(1f, 1f, 0f, 0.7f));
        panelColor.Add('w', new Color(0f, 0.7f, 0f, 0.7f));
        panelColor.Add('n', new Color(0f, 0f, 1f, 0.7f));
        panelColor.Add('e', new Color(1f, 0f, 0f, 0.7f));

		playerActiveUnits = new Dictionary<char, List<GameObject>>();
		playerActiveUnits.Add('s', new List<GameObject>());
		playerActiveUnits.Add('w', new List<GameObject>());
        playerActiveUnits.Add('n', new List<GameObject>());
        playerActiveUnits.Add('e', new List<GameObject>());
		
		// Maps each side to a player name; every side starts with an empty string.
		playersSide = new Dictionary<char, string>();
		playersSide.Add('s', string.Empty);
        playersSide.Add('w', string.Empty);
        playersSide.Add('n', string.Empty);
        playersSide.Add('e', string.Empty);

		centrPlane = new Dictionary<char, int>();
		centrPlane.Add('s', 49);
		centrPlane.Add('w', 13);
		centrPlane.Add('n', 25);
		centrPlane.Add('e', 37);

		atHome = new Dictionary<char, int>();
		atHome.Add('s', 0);
		atHome.Add('w', 0);
		atHome.Add('n', 0);
		atHome.Add('e', 0);

		// Score changes looked up by event name.
		points = new Dictionary<string, int>();
		points.Add("add", 5);
		points.Add("kill", 5);
		points.Add("die", -5);
		points.Add("self", -2);
		points.Add("zona", -1);
		points.Add("corner win", 50);
		points.Add("win", 30);

		cubes = new int[2];
		
		cubeImageToDel = new Transform[2];
		
		zona = new List<GameObject>();
		queue = new Queue<object>();

		rank = new Dictionary<int, string[]>();
	}
}
