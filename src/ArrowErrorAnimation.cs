/*
 * Makes an error arrow sway to the right by up to 10 local units and back, again and again. The
 * step is a fixed 0.5 units per frame, so the speed depends on the frame rate.
 */
using UnityEngine;

public class ArrowErrorAnimation : MonoBehaviour {
	[SerializeField]
	private GameObject arrow;
	private bool forward;
	private float speed;
	private Vector2 startPoint;

	private void Start() {
		speed = 0.5f;
		forward = true;
		// The start point is captured once; the swing is measured from it on every frame.
		startPoint = arrow.transform.localPosition;
	}

	private void Update() {
		if (forward) {
			// At 0.5 units per step, reaching the 10-unit distance takes about 20 frames.
			if (Vector2.Distance(arrow.transform.localPosition, startPoint) < 10) {
				arrow.transform.localPosition = new Vector2(arrow.transform.localPosition.x + speed, arrow.transform.localPosition.y);
			}
			else {
				forward = false;
			}
		}
		else {
			// The arrow moves left until it is back at its start, then goes forward again.
			if (arrow.transform.localPosition.x > startPoint.x) {
				arrow.transform.localPosition = new Vector2(arrow.transform.localPosition.x - speed, arrow.transform.localPosition.y);
			}
			else {
				forward = true;
			}
		}
	}
}
