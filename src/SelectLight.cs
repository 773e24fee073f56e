/*
 * Highlight circle that moves onto the selected unit on UNIT_SELECTED and hides on MOVE_DONE.
 */
using UnityEngine;

public class SelectLight : MonoBehaviour
{

	void Start()
	{
		HideSelectLight();
	}

	void Awake()
	{
		Messenger.AddListener("UNIT_SELECTED", GoToUnit);
		Messenger.AddListener("MOVE_DONE", HideSelectLight);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("UNIT_SELECTED", GoToUnit);
		Messenger.RemoveListener("MOVE_DONE", HideSelectLight);
	}

	// Перейти к юниту
	protected void GoToUnit()
	{
		ShowSelectLight();
		// The circle is unparented first so the new position is not relative to the previous
		// parent. It is then attached to the unit and keeps its placement, so it follows that
		// unit.
		transform.parent = null;
		transform.localPosition = new Vector3(GlobalData.unitChoised.transform.localPosition.x, 0.7f, GlobalData.unitChoised.transform.localPosition.z);
		transform.SetParent(GlobalData.unitChoised.transform);
	}

	// Спрятать подсвеченный круг
	public void HideSelectLight()
	{
		// Detached before hiding so it no longer follows any unit.
		transform.parent = null;
		gameObject.SetActive(false);
	}

	// Показать подсвеченный круг
	public void ShowSelectLight()
	{
		gameObject.SetActive(true);
	}
}
