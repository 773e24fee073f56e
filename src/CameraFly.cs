/*
 * Moves the main camera between viewpoints. On start it flies to the local player's side point, on
 * SHOW_MAP it flies back there, and TrackUnit attaches a movable point to a unit and flies to that
 * point. Each frame Update runs one mode, in priority order: flying toward _targetCamera, the
 * one-shot post-flight step, a shake, or following the chosen unit at a fixed offset. The first
 * arrival before the game starts reports readiness, over the network or directly in AI mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CameraFly : MonoBehaviour {

    [SerializeField]
    public GameObject dinamicCameraPoint;

    [SerializeField]
    public Button showMapBtn;

    [SerializeField]
    public GameObject cameraRotate;

    private Vector3 _offset;
    private TargetLook lookAt;
    private GameObject _targetCamera;
    private float _stopBuffer = 1f;
    private float _deceleration = 20f;
    private float _curSpeed;
    private float _moveSpeed = 10f;
    /// <summary>
    /// Mode flags read by Update in order _fly, _start, _shake, _track, so a higher one suppresses
    /// the lower ones for that frame.
    /// </summary>
    private bool _fly, _start, _shake, _track;
    private char _side;

    void Awake () {
        Messenger.AddListener("SHOW_MAP", ShowMap);
    }

    void OnDestroy () {
        Messenger.RemoveListener("SHOW_MAP", ShowMap);
    }

    void Start () {
        lookAt = FindObjectOfType<TargetLook>();
        // Takes the first side key whose player name equals the local nick; if none matches, _side
        // keeps its default '\0'.
        foreach(char key in GlobalData.playersSide.Keys) {
            if (GlobalData.playersSide[key] == GlobalData.nick) {
                _side = key;
                break;
            }
        }

        // BaseLookPos does not call CalculateSpeed, so the first flight runs at the default 10
        // units per second with deceleration 20.
        _curSpeed = _moveSpeed;

        lookAt._side = _side;
        lookAt.BaseLookPos(_side);
        BaseLookPos(_side);
    }

    void Update () {
        if (_fly) {
            MoveCamera();
        } else if (_start) {
            AfterFly();
        } else if (_shake) {
            // Shake clears _shake on its first step, so each DoShake starts the coroutine only
            // once.
            StartCoroutine(Shake());
        } else if (_track && GlobalData.unitChoised != null) {
            transform.position = GlobalData.unitChoised.transform.position - _offset;
        }
    }

    private void ShowMap () {
        // Detaches the current point, which may be the unit-attached one, so it stops following
        // its unit before the camera switches back to the side point.
        _targetCamera.transform.parent = null;
        BaseLookPos(_side);
        CalculateSpeed();
    }

    private void MoveCamera () {
        // Clearing these flags stops CameraRotate from orbiting the camera while it flies.
        GlobalData.right = false;
        GlobalData.left = false;

        Vector3 _vector = _targetCamera.transform.position - transform.position;
        float moveDistance = _curSpeed * Time.deltaTime;

        // Arrival when this frame's step would reach the target, e.g. speed 10 and deltaTime 0.02
        // give a step of 0.2, so the camera snaps once it is within 0.2.
        if (_vector.magnitude <= moveDistance) {
            _fly = false;
            transform.position = _targetCamera.transform.position;
            transform.rotation = _targetCamera.transform.rotation;
            transform.LookAt(lookAt.transform);

            if (!GlobalData.startGame) {
                _start = true;
            }
        } else {

            // Inside the 1-unit buffer speed drops by _deceleration per second; the clamp to 0.01
            // keeps it positive so the camera still creeps to the target.
            if (_vector.magnitude <= _stopBuffer) {
                _curSpeed -= _deceleration * Time.deltaTime;
                if (_curSpeed < 0f) {
                    _curSpeed = 0.01f;
                }
            }

            transform.Translate(_vector.normalized * moveDistance, Space.World);
            transform.LookAt(lookAt.transform);
        }
    }

    /// <summary>
    /// Aims at the scene object named camera_point_ plus the side character and starts a flight;
    /// clearing _start and _track stops any pending post-flight step or unit following.
    /// </summary>
    private void BaseLookPos (char toSide) {
        // Side points are found by name, e.g. side 's' looks up "camera_point_s".
        _targetCamera = GameObject.Find("camera_point_" + toSide);
        _fly = true;
        _start = false;
        _track = false;
    }

    /// <summary>
    /// Runs once, on the frame after a flight ends before the game has started.
    /// </summary>
    private void AfterFly () {
        _start = false;

        if (!GlobalData.startGame) {
            if (!GlobalData.modeGameAI) {
                Actions.SendNetMessage("ready");
                Messenger.Broadcast("WAIT");
            } else {
                Actions.AllReadyToStart();
            }
        }
    }

    public void TrackUnit (GameObject unit) {
        if (!showMapBtn.GetComponent<ShowMap>().GetStatus()) {
            showMapBtn.GetComponent<ShowMap>().Show();
        }

        _targetCamera = dinamicCameraPoint;
        // Parenting makes localPosition relative to the unit, so the point moves with it.
        _targetCamera.transform.parent = null;
        _targetCamera.transform.SetParent(unit.transform);
        // Divides by the unit's X scale so the world offset stays the same for any uniformly
        // scaled unit: at scale 44.63266 the factor is 1, and at half that scale it is 2, doubling
        // the local offset.
        float scale = 44.63266f / unit.transform.localScale.x;
        _targetCamera.transform.localPosition = new Vector3(-0.0232f * scale, 0.07f * scale, -0.02f * scale);

        CalculateSpeed();

        lookAt.TrackUnit(unit);

        _fly = true;
        
        // _offset is the chosen unit's position minus the point's, so tracking later places the
        // camera exactly on the point; tracking only takes effect once the flight and post-flight
        // step are over.
        if (GlobalData.unitChoised != null) {
            _offset = GlobalData.unitChoised.transform.position - _targetCamera.transform.position;
            _track = true;
        }
    }

    private void CalculateSpeed () {
        // Uses the camera's own height, so only horizontal distance counts: 6 units away gives
        // speed 12 and deceleration 6, about half a second of travel when height barely changes.
        Vector3 targetPosition = new Vector3(_targetCamera.transform.position.x, transform.position.y, _targetCamera.transform.position.z);
        Vector3 _vector = targetPosition - transform.position;
        _moveSpeed = _vector.magnitude * 2f;
        _deceleration = _moveSpeed / 2f;
        _curSpeed = _moveSpeed;
    }

    /// <summary>
    /// Jumps up 0.1, then down 0.3 to end 0.2 below the start, 0.05 s apart, then restores the
    /// saved position.
    /// </summary>
    private IEnumerator Shake () {
        _shake = false;
        Vector3 basePos = transform.position;
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        yield return new WaitForSeconds(0.05f);
        transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z);
        yield return new WaitForSeconds(0.05f);
        transform.position = basePos;
    }

    public void DoShake () {
        _shake = true;
    }
}
