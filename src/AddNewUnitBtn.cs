/*
 * Shows the add-unit button on SHOW_ADD_BTN, aligned with the next waiting unit's image, and hides
 * it on MOVE_DONE. A click adds the unit locally in AI games, or in network games pauses the timer
 * and sends "add" with the unit id.
 */
using UnityEngine;

public class AddNewUnitBtn : MonoBehaviour
{
	void Awake ()
	{
		Messenger.AddListener ("SHOW_ADD_BTN", ShowBtn);
		Messenger.AddListener ("MOVE_DONE", HideBtn);
	}
	void OnDestroy ()
	{
		Messenger.RemoveListener ("SHOW_ADD_BTN", ShowBtn);
		Messenger.RemoveListener ("MOVE_DONE", HideBtn);
	}
	void Start ()
	{
		HideBtn ();
	}
	public void ShowBtn ()
	{
		gameObject.SetActive (true);
		PosBtn ();
	}
	public void HideBtn ()
	{
		gameObject.SetActive (false);
	}
	public void PosBtn ()
	{
		transform.position = new Vector2 (transform.position.x, Actions.FindUnitToAdd ().GetComponent <Unit> ()._btnUnitImg.position.y);
	}
	public void ClickBtn ()
	{
		// Ignored in network games once the timer object is gone.
		if (!GlobalData.modeGameAI && FindObjectOfType<TimerManager> ().timer == null) {
			return;
		}
		HideBtn ();
		GameObject go = Actions.FindUnitToAdd ();
		if (GlobalData.modeGameAI) {
			GlobalData.unitChoised = go;
			go.GetComponent<Unit> ().AddNewUnit ();
		} else {
			Actions.PauseTimer ();
			Actions.DoAction ();
			Actions.SendNetMessage ("add", go.GetComponent<Unit> ().id.ToString ());
		}
	}
}
