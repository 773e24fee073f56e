/*
 * Plays the computer's turn. If Actions.PossibleMoves has set the add flag, it places a new unit.
 * Otherwise it selects the first active unit that has a reachable plane, waits GlobalData.waitTime
 * seconds in a coroutine, then attacks or drives.
 */
using UnityEngine;
using System.Collections;

public class AI : MonoBehaviour
{
	bool _canAddNewUnit;
	void Start ()
	{
		ResetCanAddNewUnit ();
	}
	public void AIMove ()
	{
		if (_canAddNewUnit) {
			GameObject newUnit = Actions.FindUnitToAdd ();
			GlobalData.unitChoised = newUnit;
			newUnit.GetComponent<Unit> ().AddNewUnit ();
			ResetCanAddNewUnit ();
			return;
		}
		foreach (GameObject o in GlobalData.playerActiveUnits[GlobalData.whoseMoveSide]) {
			if (o.GetComponent<Unit> ()._enablePlane != null) {
				GlobalData.unitChoised = o;
				Messenger.Broadcast ("UNIT_SELECTED");
				break;
			}
		}
		PauseBeforeAIGo ();
	}
	public void PauseBeforeAIGo ()
	{
		StartCoroutine (Pause ());
	}
	IEnumerator Pause ()
	{		
		yield return new WaitForSeconds (GlobalData.waitTime);		
		AIGo ();
	}
	public void AIGo ()
	{
		// Uses whatever unit GlobalData.unitChoised holds, so that unit's _enablePlane must be
		// set.
		if (GlobalData.unitChoised.GetComponent<Unit> ()._enablePlane.GetComponent<Plane> ()._status == "attack") {
			Actions.AttackEffect (false);
		} else {
			Actions.UnitGo ();
		}
	}
	public void ResetCanAddNewUnit ()
	{
		_canAddNewUnit = false;
	}
	public void SetCanAddNewUnit ()
	{
		_canAddNewUnit = true;
	}
}
