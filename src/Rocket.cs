/*
 * Flies a rocket in two legs at 10 units per second: first to (0, 8, 0), then to the chosen unit's
 * plane position stored by Strike. At the first waypoint it turns toward the plane. At the end it
 * hides, swaps the flight sound for an explosion, shows the explosion effect, and triggers the
 * unit attack and camera effect. After GlobalData.waitTime it destroys itself and calls
 * Actions.UnitGo.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour {
    /// <summary>
    /// Vector3.one means no target; the same value in _path[1] marks the second leg as used.
    /// </summary>
    private Vector3 _targetPos = Vector3.one;
    private float _curSpeed;
    private Vector3[] _path;
    private MySounds sound;
    private int idSound;

    public bool strike { get; set; }

    void Start () {
        _curSpeed = 10f;
        // _path is created in Start, so Strike works only after Start has run.
        _path = new Vector3[2];
        _path[0] = new Vector3(0f, 8f, 0f);
        sound = FindObjectOfType<MySounds>();
    }

    void Update () {
        if (_targetPos != Vector3.one ) {
			Move();
		}
    }

    private void ReachTheGoal () {
        Destroy(gameObject);
    }

    private void Hide () {
        // Moves the rocket out of view at y = -5 instead of destroying it, so the Pause coroutine
        // on this object keeps running.
        transform.position = new Vector3(0f, -5f, 0f);
    }

    public void Strike () {
        idSound = sound.Play("rocket fly", ' ');
        strike = true;
        _path[1] = GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position;
        _targetPos = _path[0];
    }

    public void Move () {
        Vector3 _vector = _targetPos - transform.position;
        float moveDistance = _curSpeed * Time.deltaTime;

        if (_vector.magnitude <= moveDistance) {
            // If the plane lies exactly at (1,1,1), the second leg is skipped.
            if (_path[1] != Vector3.one) {
                _targetPos = _path[1];
                _path[1] = Vector3.one;
                // Faces the plane's current position, which can differ from the stored one if the
                // plane has moved since Strike.
                transform.rotation = Quaternion.LookRotation(GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position - transform.position);
            } else {
                Hide ();
                sound.Stop(idSound);
                sound.Play("explosion", ' ');
                Actions.FxEffect("explosion", GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position);
                _targetPos = Vector3.one;
                Actions.UnitAttack();
                Actions.CameraEffect();
                StartCoroutine(Pause());
            }      
        } else {
            transform.Translate(_vector.normalized * moveDistance, Space.World);
        }
    }

    private IEnumerator Pause () {
        yield return new WaitForSeconds(GlobalData.waitTime);
        ReachTheGoal();
        Actions.UnitGo();
    }
}
