/*
 * Flies a points marker toward the given side's menu panel, growing it as it goes, and destroys it
 * on arrival. StartFly sets the target, the 200 per second speed and a 0.5 scale, and plays the
 * sound only for the player whose turn it is. Update flies while a target is set, with Vector3.one
 * meaning none.
 */
using UnityEngine;

public class FlyPoints : MonoBehaviour {

    private Vector3 _targetPos = Vector3.one;
    private float _scaleSpeed = 0.25f;
    private float _moveSpeed = 200f;
    private float _deceleration = 100f;
    private float _stopBuffer = 1f;
    private float _curSpeed;
    private MySounds sound;
 
    void Awake () {
        sound = FindObjectOfType<MySounds>();
    }

    void Update () {
        if (_targetPos != Vector3.one) {
            Fly();
        } 
    }

    public void StartFly (int points, char side) {
        MenuPanels[] panels = FindObjectsOfType<MenuPanels>();
        // If several panels share the side, the last one found wins; if none does, the target is
        // unchanged and nothing flies.
        foreach (MenuPanels panel in panels) {
            if (panel.side == side) {
                _targetPos = panel.transform.position;
            }
        }

        _curSpeed = _moveSpeed;

        transform.localScale = new Vector3(0.5f, 0.5f, 1f);

        if (GlobalData.nick == GlobalData.whoseMoveName)
            sound.Play("points", ' ');
    }

    private void Fly () {
        Vector3 _vector = _targetPos- transform.position;
        float moveDistance = _curSpeed * Time.deltaTime;
        if (_vector.magnitude <= moveDistance) {
            ReachTheGoal ();
        }
        else {
            // At 200 per second and 60 fps a step is about 3.3, which exceeds the 1-unit buffer,
            // so arrival usually comes before any slowdown.
            if (_vector.magnitude < _stopBuffer) {
                _curSpeed -= _deceleration * Time.deltaTime;   
            }
            transform.Translate (_vector.normalized * moveDistance, Space.World);
            // X and Y grow by 0.25 per second; Z stays 1.
            transform.localScale = new Vector3(transform.localScale.x + _scaleSpeed * Time.deltaTime, transform.localScale.y + _scaleSpeed * Time.deltaTime, 1f);
        }
    }

    private void ReachTheGoal () {
        _targetPos = Vector3.one;

        Destroy(gameObject);
    }
}
