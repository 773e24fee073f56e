using UnityEngine;

/// <summary>
/// Marks the plane of the chosen car, as SelectLight marks the car itself.
/// </summary>
public class SelectPlane : MonoBehaviour
{
	void Awake()
	{
		Messenger.AddListener("UNIT_SELECTED", GoToPlane);
		Messenger.AddListener("MOVE_DONE", Hide);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("UNIT_SELECTED", GoToPlane);
		Messenger.RemoveListener("MOVE_DONE", Hide);
	}

	void Start()
	{
		Hide();
	}

	// Перейти к клетке юнита
	void GoToPlane()
	{
		gameObject.SetActive(true);
		Vector3 plane = GlobalData.unitChoised.GetComponent<Unit>()._onPlane.transform.position;
		transform.position = new Vector3(plane.x, transform.position.y, plane.z);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
