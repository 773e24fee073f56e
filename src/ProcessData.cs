/*
 * Applies network messages one per frame: Update takes the next List<object> from
 * GlobalData.queue, whose first element names the action, and hands the rest to a handler that
 * updates GlobalData, the scene or Actions. It also ends the game when GlobalData.lost is set in
 * the "dr" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProcessData : MonoBehaviour
{
	static Dictionary<string, int> bp;
	void Update ()
	{
		// EndGame sets finish, so this fires only once.
		if (GlobalData.lost && !GlobalData.finish) {
			if (SceneManager.GetActiveScene ().name == "dr") {
				Actions.EndGame ();
			}
		}
		if (GlobalData.queue.Count == 0) {
			return;
		}
		Process ();
	}
	public static void Process ()
	{
		// The first element selects the case. Later elements are expected as strings, except for
		// "new", which carries a long id and a list.
		List<object> pr = GlobalData.queue.Dequeue () as List<object>;
		switch (pr [0].ToString ()) {
			case "new":
				NewPlayer ((long)pr [1], (List<object>)pr [2]);
				break;
			case "records":
				Records ((List<object>)pr [1], int.Parse ((string)pr [2]));
				break;
			case "start":
				StartGame ();
				break;
			case "ready":
				Actions.AllReadyToStart ();
				break;
			case "lost":
				LostNetPlayer (char.Parse ((string)pr [1]));
				break;		
			case "cubes":
				Cubes (int.Parse ((string)pr [1]), int.Parse ((string)pr [2]));
				break;
			case "choise":
				ChoiseUnit (int.Parse ((string)pr [1]));
				break;
			case "add":
				AddUnit (int.Parse ((string)pr [1]));
				break;
			case "timer":
				TimerEnd ();
				break;
			case "move":
				MoveUnit ();
				break;
			case "next":
				Next ();
				break;
			case "end":
				CloseClient ();
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// The first id received becomes the match id. The player count is rebuilt from the full list,
	/// whose entries are [name, side].
	/// </summary>
	static void NewPlayer (long id, List<object> data)
	{
		Client cl = FindObjectOfType<Client> ();
		if (cl.matchId == 0) {
			cl.matchId = id;
		}
		GlobalData.numberNetPlayers = 0;
		foreach (List<object> v in data) {
			GameObject go = GameObject.Find ("name_" + v [1].ToString ());
			go.GetComponent <Text> ().fontSize = 25;
			go.GetComponent<Text> ().text = v [0].ToString ();
			GlobalData.playersSide [char.Parse (v [1].ToString ())] = v [0].ToString ();
			GlobalData.numberNetPlayers++;
			Actions.LogMessage ("Player " + v [0].ToString () + " connected to the game");
		}
	}
	static void Records (List<object> data, int in10)
	{
		// Values under 10 set GlobalData.in10 before the records are shown and the connection is
		// closed.
		if (in10 < 10) {
			GlobalData.in10 = true;
		}
		RecordsManager rm = FindObjectOfType<RecordsManager> ();
		rm.DoRecordNet (data, in10);
		CloseClient ();
	}
	static void CloseClient ()
	{
		Client cl = FindObjectOfType<Client> ();
		if (cl != null) {
			cl.Close ();
		}
	}
	static void StartGame ()
	{
		Log log = FindObjectOfType<Log> ();
		log.StartTimer ();
	}
	/// <summary>
	/// Decremented before ConnectionLostMain, whose check for one remaining player relies on the
	/// new count.
	/// </summary>
	static void LostNetPlayer (char side)
	{
		GlobalData.numberNetPlayers--;
		if (SceneManager.GetActiveScene ().name == "start") {
			Actions.ConnectionLostStart (side);
		} else {
			Actions.ConnectionLostMain (side);
		}
	}

	static void Cubes (int first, int second)
	{
		GlobalData.cubes [0] = first;
		GlobalData.cubes [1] = second;
		Messenger.Broadcast ("NET_DROP");
	}
	public static void ChoiseUnit (int id)
	{
		Unit[] cs = FindObjectsOfType<Unit> ();
		foreach (Unit c in cs) {
			if (c.id == id) {
				GlobalData.unitChoised = c.gameObject;
				Messenger.Broadcast ("UNIT_SELECTED");
			}
		}
	}
	public static void MoveUnit ()
	{
		Actions.StopTimer ();
		// Makes the same attack-or-drive choice as AI.AIGo, on the unit picked by the last
		// "choise" message.
		if (GlobalData.unitChoised.GetComponent<Unit> ()._enablePlane.GetComponent<Plane> ()._status == "attack") {
			Actions.AttackEffect (false);
		} else {
			GlobalData.unitChoised.GetComponent<Unit> ().Drive ();
		}
	}
	public static void AddUnit (int id)
	{
		Actions.StopTimer ();
		Unit[] cs = FindObjectsOfType<Unit> ();
		foreach (Unit c in cs) {
			if (c.id == id) {
				GlobalData.unitChoised = c.gameObject;
				GameObject plane = GameObject.Find ("p_" + GlobalData.centrPlane [c._side].ToString ());
				c._enablePlane = plane;
				c.AddNewUnit ();
			}
		}
	}
	/// <summary>
	/// With no dice rolled on the local player's turn, AI_MOVE is broadcast. With dice left, GoAI
	/// plays them, and its network check looks for a null timer.
	/// </summary>
	public static void TimerEnd ()
	{
		FindObjectOfType<TimerManager> ().TimerEnd ();
		if (GlobalData.cubes [0] == 0 && GlobalData.cubes [1] == 0 && GlobalData.nick == GlobalData.whoseMoveName) {
			Messenger.Broadcast ("AI_MOVE");
		} else if (GlobalData.cubes [0] != 0 || GlobalData.cubes [1] != 0) {
			Actions.GoAI ();
		}
	}
	/// <summary>
	/// Restarts the turn timer for the next move.
	/// </summary>
	public static void Next ()
	{
		TimerManager tm = FindObjectOfType<TimerManager> ();
		tm.TimerEnd ();
		tm.TimerAdd ();
	}
}
