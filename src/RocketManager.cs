using UnityEngine;

/// <summary>
/// The rocket for attacks on a 5 or 6, as HammerManager does the hammer for 1 to 4: it stands at
/// the chosen car's plane from the choice until the move is done.
/// </summary>
public class RocketManager : MonoBehaviour {

    [SerializeField]
    public GameObject rocketPrefab;

    public GameObject rocket { get; set; }

    void Awake () {
        Messenger.AddListener("UNIT_SELECTED", Show);
        Messenger.AddListener("MOVE_DONE", Hide);
        Messenger.AddListener("WRONG_UNIT", Hide);
    }

    void OnDestroy () {
        Messenger.RemoveListener("UNIT_SELECTED", Show);
        Messenger.RemoveListener("MOVE_DONE", Hide);
        Messenger.RemoveListener("WRONG_UNIT", Hide);
    }

    public void Show () {
        Hide();
        if ((GlobalData.curNumber == 5 || GlobalData.curNumber == 6)
            && GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status == "attack") {
            rocket = Instantiate(rocketPrefab);
            rocket.transform.position = GlobalData.unitChoised.GetComponent<Unit>()._onPlane.transform.position;
        }
    }

    public void Strike () {
        if (rocket != null && !rocket.GetComponent<Rocket>().strike) {
            rocket.GetComponent<Rocket>().Strike();
        }
    }

    public void Hide () {
        if (rocket != null)
            Destroy (rocket);
    }
}
