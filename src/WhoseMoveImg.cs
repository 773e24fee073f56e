/*
 * Keeps a spinning turn marker beside the panel of the side whose move it is. It turns at 500
 * degrees per second, and on each next-move broadcast it moves under that side's panel and sits to
 * its left.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhoseMoveImg : MonoBehaviour {
	[SerializeField]
	public GameObject contPanel;
	private float _speed = 500f;

	private void Awake() {
		Messenger.AddListener("NEXT_MOVE", whoseMoveImgPos);
	}

	private void OnDestroy() {
		Messenger.RemoveListener("NEXT_MOVE", whoseMoveImgPos);
	}

	private void Update() {
		// Subtracting from z makes the spin run clockwise.
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, transform.eulerAngles.z - _speed * Time.deltaTime));
	}

	public void whoseMoveImgPos() {
		GameObject tempCont = GameObject.Find("conteinerPanel");
		for (int i = 0; i < tempCont.transform.childCount; i++) {
			Transform child = tempCont.transform.GetChild(i);
			if (child.GetComponent<MenuPanels>().side == GlobalData.whoseMoveSide) {
				// Parent changes keep the world position, and the local position is set again
				// right after.
				transform.SetParent(null);
				transform.SetParent(child);
				// The offset is half the container's width plus half the marker's own width. For
				// example, a 200-wide container and a 40-wide marker give x = -120, centred
				// vertically.
				transform.localPosition = new Vector2(-tempCont.GetComponent<RectTransform>().rect.width / 2 - GetComponent<RectTransform>().rect.width/2, 0);
				break;
			}
		}
	}
}
