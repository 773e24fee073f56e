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
		startPoint = arrow.transform.localPosition;
	}

	private void Update() {
		if (forward) {
			// The arrow moves right until it is 10 units from its start, then goes back.
			if (Vector2.Distance(arrow.transform.localPosition, startPoint) < 10) {
				arrow.transform.localPosition = new Vector2(arrow.transform.localPosition.x + speed, arrow.transform.localPosition.y);
			}
			else {
				forward = false;
			}
		}
		else {
			// Exact float compare: returning needs the 0.5 steps to land exactly on startPoint.x.
			if (arrow.transform.localPosition.x != startPoint.x) {
				arrow.transform.localPosition = new Vector2(arrow.transform.localPosition.x - speed, arrow.transform.localPosition.y);
			}
			else {
				forward = true;
			}
		}
	}
}
