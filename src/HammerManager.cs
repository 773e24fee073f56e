/*
 * Keeps at most one hammer over the chosen unit's plane. The hammer appears on UNIT_SELECTED when
 * the plane's status is "attack", and goes on MOVE_DONE or WRONG_UNIT; these listeners are added
 * in Awake and removed in OnDestroy. Strike makes sure a hammer exists, bypassing the number
 * check, then starts its strike.
 */
using UnityEngine;

public class HammerManager : MonoBehaviour {

    [SerializeField]
    public GameObject hammerPrefab;

    public GameObject hammer { get; set; }

    private bool _addUnit;
    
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

    void Start () {
        
    }

    public void Show () {
        // && binds tighter than ||, so a hammer is spawned when _addUnit is set or curNumber is 1
        // to 4; otherwise any hammer is removed.
        if (_addUnit || GlobalData.curNumber < 5 && GlobalData.curNumber > 0) {
            if (GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status == "attack") {
                if (_addUnit) {
                    _addUnit = false;
                }
                // Removes the previous hammer before the reference is overwritten.
                Hide();
                hammer = Instantiate(hammerPrefab);
                // Parenting places the offset in the plane's space; unparenting leaves the hammer
                // fixed in the world. Z 180 is where the Hammer's raise starts.
                hammer.transform.SetParent(GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform);
                hammer.transform.localPosition = new Vector3(0f, 0.05214706f, 0.02750754f);
                hammer.transform.parent = null;
                hammer.transform.rotation = Quaternion.Euler(new Vector3(0f, 
                                GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.eulerAngles.y + 90f, 180f   ));
            } else {
                if (hammer != null) {
                    Hide();
                }
            }
        } else {
            if (hammer != null) {
                Hide();
            }
        } 
    }

    public void Strike () {
        if (hammer == null) {
            // Show clears _addUnit only when it spawns, so it is reset here as well.
            _addUnit = true;
            Show();
            _addUnit = false;
        }
        // The hammer can still be null if the plane's status is not "attack".
        if (hammer != null && !hammer.GetComponent<Hammer>().strike) {
            hammer.GetComponent<Hammer>().Strike();
        }
    }

    public void Hide () {
        if (hammer != null)
            Destroy (hammer);
    }
}
