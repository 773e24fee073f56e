/*
 * Animates a hammer spawned by HammerManager. On Start it plays a swing sound and raises itself,
 * then waits. Strike waits half a second, plays another swing and sets strike, and Update then
 * swings the hammer down to 270 degrees. On impact it triggers the unit attack, the camera effect,
 * a smash sound and dust at the chosen unit's plane; after GlobalData.waitTime it destroys itself
 * and calls Actions.UnitGo.
 */
using UnityEngine;
using System.Collections;

public class Hammer : MonoBehaviour {

    public bool strike { get; set; }
    private bool _start;
    private float _speed = 200f;
    private MySounds sound; 

    void Start () {
        _start = true;
        sound = FindObjectOfType<MySounds>();
        sound.Play("swing", ' ');
    }

    void Update () {
        if (_start) {
            Swing ();
        } else if (strike){
            Move ();
        }
    }

    private void Move () {
        // Swings at 700 degrees per second while Z is between 145 and 270; once it leaves that
        // window it snaps to 270 and the impact runs.
        if (transform.eulerAngles.z < 270f && transform.eulerAngles.z > 145f) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y, transform.eulerAngles.z + _speed*3.5f*Time.deltaTime));
        } else {
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y, 270f));
            // strike is cleared first, so the impact branch runs only once.
            strike = false;
            Actions.UnitAttack();
            Actions.CameraEffect();
            sound.Play("smash car", ' ');
            Actions.FxEffect("dust", GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position);
            StartCoroutine (PauseGo());
        }  
    }

    private void Swing () {
        // Raises at 200 degrees per second from the 180 set by HammerManager down to 150, which
        // takes about 0.15 s.
        if (transform.eulerAngles.z > 150f) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y, transform.eulerAngles.z - _speed*Time.deltaTime));
        } else {
            _start = false;
        }
    }

    private IEnumerator PauseGo () {
        yield return new WaitForSeconds(GlobalData.waitTime);
        ReachTheGoal();
        Actions.UnitGo();
    }

    private IEnumerator PauseStrike () {
        yield return new WaitForSeconds(0.5f);
        sound.Play("swing", ' ');
        strike = true;
    }

    public void Strike () {
        if (!strike) {
            // Looks the sound up again because Strike can run right after Instantiate, before
            // Start has set it.
            sound = FindObjectOfType<MySounds>();
            StartCoroutine (PauseStrike());
        }
    }

    private void ReachTheGoal () {
        Destroy(gameObject);
    }
}
