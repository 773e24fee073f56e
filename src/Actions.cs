/*
 * Static turn logic for the board game, working on shared GlobalData state: two dice in cubes, the
 * side to move, each side's active units and the planes under "cont_plane". NextMove passes the
 * turn and PossibleMoves marks where the dice allow a move or a new unit. AfterMove spends a die
 * and rechecks the other, and OnceAgainOrEndMove repeats the turn after doubles or passes it.
 * Scene objects are reached by name or type, and network messages go through Client.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Actions : MonoBehaviour
{
	/// <summary>
	/// Stays false until the first NextMove, which only sets it without advancing the side, so the
	/// side chosen by RemoveInactivePlayers moves first.
	/// </summary>
	public static bool start;
	public static void AddActiveUnit (GameObject unit)
	{
		GlobalData.playerActiveUnits[GlobalData.whoseMoveSide].Add (unit);
	}
	/// <summary>
	/// Without all, clears just the first non-zero die and fades its image. Once both dice match,
	/// both images are scheduled for removal; e.g. (0,5) becomes (0,0) and triggers it, while (3,5)
	/// only becomes (0,5).
	/// </summary>
	public static void CubesDeleteNumber (bool all = false)
	{
		if (all) {
			GlobalData.cubes [0] = GlobalData.cubes [1] = 0;
			FadeOut (0);
			FadeOut (1);
		} else {
			for (int i = 0; i < 2; i++) {
				if (GlobalData.cubes [i] != 0) {
					GlobalData.cubes [i] = 0;
					FadeOut (i);
					break;
				}
			}
		}
		if (GlobalData.cubes [0] == GlobalData.cubes [1]) {
			for (int i = 0; i < 2; i++) {
				GlobalData.cubeImageToDel [i].GetComponent<CubeImage> ().DelayDestroyImage ();
			}
		}
	}
	public static void FadeOut (int pos)
	{
		GlobalData.cubeImageToDel [pos].GetComponent<CubeImage> ().FadeOutCubesImage ();
	}
	/// <summary>
	/// Returns true if any die allows a move or an added unit, marking reachable planes on the
	/// side's units. Dice are tried in order, and scanning stops at the first die that finds
	/// something.
	/// </summary>
	public static bool PossibleMoves (bool lost = false)
	{
		Transform p = null;
		int count = 0;
		bool find = false;
		foreach (int step in GlobalData.cubes) {
			if (step != 0 && !find) {
				GlobalData.curNumber = step;
				// Reached on the second non-zero die only when the first found nothing, so the
				// useless first die is discarded; e.g. (2,5) with no move for 2 leaves (0,5). lost
				// skips this.
				if (count == 1 && !lost) {
					CubesDeleteNumber ();
				}
				// A six adds a unit only while some of the side's four are neither active nor at
				// home.
				if (step == 6 && GlobalData.playerActiveUnits [GlobalData.whoseMoveSide].Count + GlobalData.atHome [GlobalData.whoseMoveSide] != 4 && CanYouAddNewUnit ()) {
					find = true;
					if (GlobalData.whoseMoveName == GlobalData.nick) {
						Messenger.Broadcast ("SHOW_ADD_BTN");
					}
					if (GlobalData.modeGameAI || (!GlobalData.modeGameAI && FindObjectOfType<TimerManager> ().timer == null)) {
						GameObject.Find ("ai").GetComponent<AI> ().SetCanAddNewUnit ();
					}
				}				
				foreach (GameObject un in GlobalData.playerActiveUnits[GlobalData.whoseMoveSide]) {
					GlobalData.nextUnit = false;
					GlobalData.path = false;
					GameObject directions = GameObject.Find ("cont_plane");
					for (int i = 0; i < directions.transform.childCount; i++) {
						p = directions.transform.GetChild (i);
						p.GetComponent<Plane> ().DetectPlane (un, step);
						if (GlobalData.nextUnit) {
							break;
						}
					}
					if (!find && un.GetComponent<Unit> ()._enablePlane != null) {
						find = true;
					}
				}
				count++;
			}
		}
		return find;
	}
	/// <summary>
	/// An own unit on the side's centre plane blocks the add, while an opponent's unit there turns
	/// the plane to "attack" so the new unit captures it. Sets the green light whenever it returns
	/// true.
	/// </summary>
	public static bool CanYouAddNewUnit ()
	{
		GameObject centrPlane = GameObject.Find ("p_" + GlobalData.centrPlane [GlobalData.whoseMoveSide].ToString ());
		if (centrPlane.GetComponent<Plane> ()._status == "occupy") {
			if (centrPlane.GetComponent<Plane> ()._unitOn.GetComponent<Unit> ()._side == GlobalData.whoseMoveSide) {
				return false;
			} else {
				centrPlane.GetComponent<Plane> ()._status = "attack";
			}
		}
		TrafficColor ("green");
		return true;
	}
	/// <summary>
	/// Ignored once finish is set. On later calls it notifies the network when the local player's
	/// turn ends or a player was lost, then advances the side.
	/// </summary>
	public static void NextMove (bool lost = false)
	{
		if (GlobalData.finish) {
			return;
		}
		if (start) {
			Messenger.Broadcast ("SHOW_MAP");
			if ((!GlobalData.modeGameAI && GlobalData.whoseMoveName == GlobalData.nick) || lost) {
				SendNetMessage ("next");
			}
			FindNameSide ();
		} else {
			start = true;
			if (!GlobalData.modeGameAI) {
				FindObjectOfType<TimerManager> ().TimerAdd ();
			}
		}

		if (GlobalData.whoseMoveName == GlobalData.nick) {
			TrafficColor ("yellow");
			GlobalData.numberMoves++;
			Messenger.Broadcast ("SHOW_DROP_CUBE_BTN");
		} else if (GlobalData.modeGameAI) {
			Messenger.Broadcast ("AI_MOVE");
		}
		Messenger.Broadcast ("NEXT_MOVE");
	}
	/// <summary>
	/// Passes the turn to the key after the current side in playersSide order, wrapping to the
	/// first; e.g. with s, w, n, e a turn at e passes to s. If the current side is no key, nothing
	/// changes.
	/// </summary>
	public static void FindNameSide ()
	{
		bool next = false;
		bool first = false;
		char side = 's';
		foreach (char v in GlobalData.playersSide.Keys) {
			if (!first) {
				side = v;
				first = true;
			}
			if (v == GlobalData.whoseMoveSide) {
				next = true;
			} else if (next) {
				GlobalData.whoseMoveSide = v;
				GlobalData.whoseMoveName = GlobalData.playersSide [v];
				next = false;
			}

		}
		if (next) {
			next = false;
			first = false;
			GlobalData.whoseMoveSide = side;
			GlobalData.whoseMoveName = GlobalData.playersSide [side];
		}
	}
	/// <summary>
	/// Spends the first non-zero die after a move; e.g. after using the 3 of (3,5) the dice are
	/// (0,5), so the 5 is checked and dropped if no move fits.
	/// </summary>
	public static void AfterMove ()
	{
		if (!GlobalData.modeGameAI) {
			ResumeTimer ();
		}
		RefreshVariables ();
		CubesDeleteNumber ();
		Messenger.Broadcast ("MOVE_DONE");
		if (GlobalData.cubes [1] != 0) {
			TrafficColor ("yellow");
			if (!PossibleMoves ()) {
				CubesDeleteNumber ();
			} else {
				GlobalData.cubeImageToDel [1].GetComponent<CubeImage> ().PauseBetweenMoves ();
			}
		}
	}
	public static void GoAI () 
	{
		// && binds before ||: runs in AI mode on the opponent's turn, or in network mode when no
		// timer object exists.
		if (GlobalData.modeGameAI && GlobalData.whoseMoveName != GlobalData.nick || !GlobalData.modeGameAI && FindObjectOfType<TimerManager> ().timer == null) {
			GameObject AIplayer = GameObject.Find ("ai");
			AIplayer.GetComponent<AI> ().AIMove ();
		}
	}
	/// <summary>
	/// Undoes PossibleMoves' markings: highlighted planes go back to disable and attack targets
	/// back to occupy. With lost, units are left alone because ConnectionLostMain has already
	/// removed the leaving side from playerActiveUnits.
	/// </summary>
	public static void RefreshVariables (bool lost = false)
	{
		GlobalData.curNumber = 0;
		GlobalData.unitChoised = null;
		GlobalData.click = false;
		GlobalData.path = false;
		GlobalData.right = false;
		GlobalData.left = false;
		GameObject directions = GameObject.Find ("cont_plane");
		Transform p = null;
		for (int i = 0; i < directions.transform.childCount; i++) {
			p = directions.transform.GetChild (i);
			if (p.GetComponent<Plane> ()._status == "enable") {
				p.GetComponent<Plane> ()._status = "disable";
			} else if (p.GetComponent<Plane> ()._status == "attack") {
				p.GetComponent<Plane> ()._status = "occupy";
			}
		}
		if (!lost) {
			foreach (GameObject un in GlobalData.playerActiveUnits[GlobalData.whoseMoveSide]) {
				un.GetComponent<Unit> ()._enablePlane = null;
				un.GetComponent<Unit> ().path = null;
			}
		}
		GameObject.Find ("ai").GetComponent<AI> ().ResetCanAddNewUnit ();
	}

	/// <summary>
	/// Tag "1" marks the side's next waiting unit, as RenameUnitTag shifts tags down; that unit is
	/// aimed at the centre plane. Returns null when none is waiting.
	/// </summary>
	public static GameObject FindUnitToAdd ()
	{
		GameObject go = null;
		Unit[] units = FindObjectsOfType<Unit> ();
		foreach (Unit du in units) {
			if (du._side == GlobalData.whoseMoveSide && du.tag == "1") {
				go = du.gameObject;
				GameObject plane = GameObject.Find ("p_" + GlobalData.centrPlane [GlobalData.whoseMoveSide].ToString ());
				du._enablePlane = plane;
				break;
			}
		}
		return go;
	}

	/// <summary>
	/// Decrements the numeric tag of each of the side's units not tagged "go"; e.g. 2, 3, 4 become
	/// 1, 2, 3. Any other tag must parse as an integer.
	/// </summary>
	public static void RenameUnitTag ()
	{
		GameObject units = GameObject.Find ("cont_unit");
		Transform u = null;
		for (int i = 0; i < units.transform.childCount; i++) {
			u = units.transform.GetChild (i);
			if (u.GetComponent<Unit> ()._side == GlobalData.whoseMoveSide && u.tag != "go") {
				u.tag = (int.Parse (u.tag) - 1).ToString ();
			}
		}
	}

	/// <summary>
	/// Acts only once both dice images are gone. With no doubles bonus the turn passes; otherwise
	/// the same side rolls again.
	/// </summary>
	public static void OnceAgainOrEndMove ()
	{
		if (GlobalData.cubeImageToDel [0] == null && GlobalData.cubeImageToDel [1] == null) {
			if (GlobalData.onceAgain == 0) {
				TrafficColor ("red");
				NextMove ();
			} else {
				if (GlobalData.modeGameAI && GlobalData.whoseMoveName != GlobalData.nick) {
					Messenger.Broadcast ("AI_MOVE");
				} else if (GlobalData.whoseMoveName == GlobalData.nick) {
					Messenger.Broadcast ("SHOW_DROP_CUBE_BTN");
					if (!GlobalData.modeGameAI) {
						SendNetMessage ("next");
					}
				}
			}
		}
	}
	/// <summary>
	/// For slots 1 to 4 minus the active count, drives each unit tagged with that slot to the plane
	/// named side_slot; e.g. one active unit of side s sends tags 1–3 to s_1, s_2, s_3.
	/// </summary>
	public static void ReplaceWaitUnit ()
	{
		int wu = 4 - GlobalData.playerActiveUnits [GlobalData.whoseMoveSide].Count;
		Unit[] units = FindObjectsOfType<Unit> ();
		for (int i = 1; i <= wu; i++) {
			foreach (Unit go in units) {
				if (go.tag == i.ToString () && go._side == GlobalData.whoseMoveSide) {
					GameObject pl = GameObject.Find (GlobalData.whoseMoveSide + "_" + i.ToString ());
					go._enablePlane = pl;
					go.Drive ();
				}
			}
		}
	}
	public static void PointsOperate (int points, char side)
	{
		Points[] pt = FindObjectsOfType<Points> ();
		foreach (Points p in pt) {
			if (p.side == side) {
				p.SetPoints (points);
			}
		}
	}
	public static void EndGame ()
	{
		GlobalData.finish = true;
		DelWaitText ();
		Finish f = FindObjectOfType<Finish> ();
		f.DoFinish ();
		AdMob ad = FindObjectOfType<AdMob> ();
		ad.LoadAdBanner ();
		StopTimer ();
	}
	public static void LogMessage (string message)
	{
		Log l = FindObjectOfType<Log> ();
		l.ChangeText (message);
	}
	/// <summary>
	/// Returns silently when there is no Client, as in AI games. The payload is matchId followed by
	/// the whole message array as one element.
	/// </summary>
	public static void SendNetMessage (params string[] message)
	{
		Client cl = FindObjectOfType<Client> ();
		if (cl == null) {
			return;
		}
		List<object> go = new List<object> ();		
		go.Add (cl.matchId);
		go.Add (message);
		cl.SendData (go);
	}
	public static void ShowHideNetInput ()
	{
		Messenger.Broadcast ("CONNECTION_OK");
		GameObject inputField = GameObject.Find ("InputFieldNet");
		inputField.SetActive (false);
		GameObject inputName = GameObject.Find ("InputNameNet");
		inputName.SetActive (false);
	}
	public static void StartMatch ()
	{
		Messenger.Broadcast ("BEGAN");
		RemoveInactivePlayers ();
	}
	/// <summary>
	/// In AI mode, sides listed as inactive are dropped; in network mode, sides with no name are.
	/// The first remaining key then moves first.
	/// </summary>
	public static void RemoveInactivePlayers ()
	{
		if (GlobalData.modeGameAI) {
			foreach (char ip in AddRemoveOpponent.inactivePlayers) {
				foreach (char n in GlobalData.playersSide.Keys) {
					if (n == ip) {
						GlobalData.playersSide.Remove (n);
						break;
					}
				}
			}
		} else {
			// Keys are gathered first because a Dictionary cannot change while it is enumerated;
			// the AI branch avoids this by breaking right after Remove.
			List<char> keys = new List<char> ();
			foreach (char key in GlobalData.playersSide.Keys) {
				if (GlobalData.playersSide [key] == string.Empty) {
					keys.Add (key);
				}
			}
			foreach (char n in keys) {
				GlobalData.playersSide.Remove (n);
			}
		}		
		foreach (char first in GlobalData.playersSide.Keys) {
			GlobalData.whoseMoveName = GlobalData.playersSide [first];
			GlobalData.whoseMoveSide = first;
			break;
		}
	}
	public static void ClearPlayerSide ()
	{
		GlobalData.playersSide ['s'] = string.Empty;
		GlobalData.playersSide ['w'] = string.Empty;
		GlobalData.playersSide ['n'] = string.Empty;
		GlobalData.playersSide ['e'] = string.Empty;
	}
	public static void GateOpen (int id)
	{
		GameObject gate = GameObject.Find ("gate_" + id.ToString ());
		gate.GetComponent <ZonaGates> ().GoOpen ();
	}
	public static void GateClose (int id)
	{
		GameObject gate = GameObject.Find ("gate_" + id.ToString ());
		gate.GetComponent<ZonaGates> ().GoClose ();
	}
	public static void BarrierOpen (List <int> id)
	{
		foreach (int i in id) {
			GameObject barrier = GameObject.Find ("plankBarrier_" + i.ToString ());
			barrier.GetComponent<Barriers> ().GoOpen ();
		}
	}
	public static void BarrierClose (int id)
	{
		GameObject barrier = GameObject.Find ("plankBarrier_" + id.ToString ());
		barrier.GetComponent<Barriers> ().GoClose ();
	}
	public static void CornerOpen (int id)
	{
		GameObject barrier = GameObject.Find ("l_" + id.ToString ());
		barrier.GetComponent<CornerDoor> ().GoOpen ();
		barrier = GameObject.Find ("r_" + id.ToString ());
		barrier.GetComponent<CornerDoor> ().GoOpen ();
	}	
	public static void CornerClose (int id)
	{
		GameObject barrier = GameObject.Find ("l_" + id.ToString ());
		barrier.GetComponent<CornerDoor> ().GoClose ();
		barrier = GameObject.Find ("r_" + id.ToString ());
		barrier.GetComponent<CornerDoor> ().GoClose ();
	}
	public static void TrafficColor (string clr)
	{
		TrafficLight[] tr = FindObjectsOfType<TrafficLight> ();
		foreach (TrafficLight t in tr) {
			if (t.id == GlobalData.centrPlane [GlobalData.whoseMoveSide].ToString ()) {
				switch (clr) {
					case "red":
						t.SetRed ();
						break;
					case "yellow":
						t.SetYellow ();
						break;
					case "green":
						t.SetGreen ();
						break;
				}				
			}
		}
	}
	public static void ConusOpen ()
	{
		ConusManager cm = FindObjectOfType<ConusManager> ();
		cm.DoOpen (GlobalData.centrPlane [GlobalData.whoseMoveSide]);
	}
	public static void ConusClose ()
	{
		ConusManager cm = FindObjectOfType<ConusManager> ();
		cm.DoClose (GlobalData.centrPlane [GlobalData.whoseMoveSide]);
	}
	public static void GarageOpen (char side)
	{
		GarageManager gm = FindObjectOfType<GarageManager> ();
		gm.DoOpen (side);
	}
	public static void GarageClose (char side)
	{
		GarageManager gm = FindObjectOfType<GarageManager> ();
		gm.DoClose (side);
	}
	public static void AttackEffect (bool isHammer = false)
	{
		// A die of 1 to 4, or a forced hammer, strikes with the hammer; 5, 6 or no current die use
		// the rocket.
		if (isHammer || (GlobalData.curNumber > 0 && GlobalData.curNumber < 5)) {
			HammerManager hmr = FindObjectOfType<HammerManager> ();
			hmr.Strike ();
		} else {
			RocketManager rcm = FindObjectOfType<RocketManager> ();
			rcm.Strike ();
		}
	}
	public static void UnitGo ()
	{
		GlobalData.unitChoised.GetComponent<Unit> ().Drive ();
	}
	public static void UnitAttack ()
	{
		GlobalData.unitChoised.GetComponent<Unit> ().IfAttack ();
	}
	public static void CameraEffect ()
	{
		CameraFly cfl = FindObjectOfType<CameraFly> ();
		cfl.DoShake ();
	}
	/// <summary>
	/// LostNetPlayer has already lowered numberNetPlayers, so 1 means one player remains and the
	/// game ends; finish then makes NextMove return early.
	/// </summary>
	public static void ConnectionLostMain (char side)
	{
		if (GlobalData.finish) {
			return;
		}
		LostDelUnit (side);
		GlobalData.playerActiveUnits.Remove (side);
		DoLogDr (GlobalData.playersSide [side] + " out");
		if (GlobalData.numberNetPlayers == 1) {
			EndGame ();						
		}
		if (GlobalData.whoseMoveSide == side) {
			WhoseMoveImg wm = FindObjectOfType<WhoseMoveImg> ();
			wm.transform.SetParent (null);
			GlobalData.onceAgain = 0;
			GlobalData.cubes [0] = GlobalData.cubes [1] = 0;
			if (GlobalData.unitChoised != null) {
				LostDelPointIndicator ();
			}
			RefreshVariables (true);
			TrafficColor ("red");
			NextMove (true);
			// Removed only after NextMove, so FindNameSide can still find the leaving side and
			// step to the one after it.
			GlobalData.playersSide.Remove (side);
		} else {			
			if (GlobalData.unitChoised != null) {
				GlobalData.unitChoised = null;
				GlobalData.path = false;
				LostDelPointIndicator ();
			}	
			GlobalData.playersSide.Remove (side);	
			// Recomputes the mover's options now that the leaver's units are gone; lost keeps a
			// die from being discarded.
			PossibleMoves (true);
		}
		LostDelPanel (side);
	}
	/// <summary>
	/// Only units standing on a plane are removed; their plane is freed and any corner door
	/// reopened. Destroy is deferred to the end of the frame, so _onPlane is still readable after
	/// it.
	/// </summary>
	public static void LostDelUnit (char side)
	{
		Unit[] units = FindObjectsOfType<Unit>();
		foreach (Unit u in units) {
			if (side == u._side) {
				if (u._onPlane != null) {
					u._onPlane.GetComponent<Plane> ()._status = "disable";
					Destroy (u.gameObject);
					if (u._onPlane.GetComponent<Plane> ()._corner) {
						CornerOpen (u._onPlane.GetComponent<Plane> ()._number);
					}
				}
			}
		}
	}
	public static void LostDelPanel (char side)
	{
		MenuPanels[] mp = FindObjectsOfType <MenuPanels> ();
		foreach (MenuPanels m in mp) {
			if (m.side == side) {
				Destroy (m.gameObject);						
			}
		}
	}
	public static void LostDelPointIndicator ()
	{
		EndPointIndicator epi = FindObjectOfType <EndPointIndicator> ();
		if (epi != null) {
			epi.Hide ();
		}
		SelectPlane spl = FindObjectOfType <SelectPlane> ();
		if (spl != null) {
			spl.Hide ();
		}
	}
	/// <summary>
	/// Used in the lobby: clearing the name makes RemoveInactivePlayers drop this side at match
	/// start.
	/// </summary>
	public static void ConnectionLostStart (char side)
	{
		LogMessage (GlobalData.playersSide [side] + " out");
		GlobalData.playersSide [side] = string.Empty;
		GameObject playerName = GameObject.Find ("name_" + side.ToString ());
		playerName.GetComponent <Text> ().text = string.Empty;
	}
	public static void AllReadyToStart ()
	{
		Messenger.Broadcast ("UNIT_INDICATOR");
		NextMove ();
		DelWaitText ();
		Messenger.Broadcast ("NEXT_MOVE");
		GlobalData.startGame = true;
	}
	/// <summary>
	/// Doubles add a bonus turn, but a third in a row resets the count so the turn passes: 0, 1, 2,
	/// then 3 becomes 0. Any non-double resets it.
	/// </summary>
	public static void IsOnceAgain ()
	{
		if (GlobalData.cubes [0] == GlobalData.cubes [1]) {
			GlobalData.onceAgain++;
			if (GlobalData.onceAgain > 2) {
				GlobalData.onceAgain = 0;
			}
		} else {
			GlobalData.onceAgain = 0;
		}
	}
	public static void FxEffect (string effect, Vector3 pos)
	{
		FxManager fx = FindObjectOfType<FxManager> ();
		fx.PlayFx (effect, pos);
	}
	public static void PauseTimer ()
	{
		FindObjectOfType<TimerManager> ().TimerPause ();
	}
	public static void ResumeTimer ()
	{
		FindObjectOfType<TimerManager> ().TimerResume ();
	}
	public static void StopTimer ()
	{
		// Ends the timer only in network games once the second die is spent.
		if (GlobalData.cubes [1] == 0 && !GlobalData.modeGameAI) {
			TimerManager tm = FindObjectOfType<TimerManager> ();
			tm.TimerEnd ();
		}
	}
	public static void DoAction ()
	{
		if (GlobalData.cubes [0] == 0) {
			GlobalData.doAction = true;
		}
	}
	public static void DoLogDr (string mes)
	{
		Messenger<string>.Broadcast ("LOG", mes);
	}
	public static void DelWaitText ()
	{
		WaitText tm = FindObjectOfType <WaitText> ();
		if (tm != null) {
			Destroy (tm.gameObject);
		}
	}
	public static void LOG (string mes)
	{
		GameObject go = GameObject.Find ("LOG");
		go.GetComponent <Text> ().text = mes;
	}
}
