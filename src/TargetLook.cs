using UnityEngine;

/// <summary>
/// The point the camera looks at: at rest above the board, or riding on the car it follows.
/// </summary>
public class TargetLook : MonoBehaviour {

    public char _side;
    private Vector3 _restPos = new Vector3(0f, 0.5f, 0f);

    void Awake () {
        Messenger.AddListener("SHOW_MAP", ShowMap);
    }

    void OnDestroy () {
        Messenger.RemoveListener("SHOW_MAP", ShowMap);
    }

    public void BaseLookPos (char side) {
        transform.parent = null;
        transform.position = _restPos;
    }

    public void TrackUnit (GameObject unit) {
        transform.SetParent(unit.transform);
        transform.localPosition = Vector3.zero;
    }

    private void ShowMap () {
        BaseLookPos(_side);
    }
}
