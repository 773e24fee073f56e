/*
 * Moves the gate's local y toward a target each frame. GoOpen aims at _depth below the height
 * recorded in Start, and GoClose aims back at that height. On arrival it stops the door sound and
 * sets _direction to 's', which Update ignores.
 */
using UnityEngine;

/// <summary>
/// A zone's gate: sinks to open and rises back to shut, with the prison door sound.
/// </summary>
public class ZonaGates : MonoBehaviour {

    private float _speed = 2f;
    private float _depth = 0.5f;
    private float _base;
    private char _direction;
    private MySounds sound;
    private int idSound;

    void Start () {
        _base = transform.localPosition.y;
        sound = FindObjectOfType<MySounds>();
    }

    void Update () {
        if (_direction == 'o') {
            Slide(_base - _depth);
        } else if (_direction == 'c') {
            Slide(_base);
        }
    }

    private void Slide (float target) {
        float y = transform.localPosition.y;
        float step = _speed * Time.deltaTime;
        // Moves by _speed*deltaTime a frame, 2 units a second, and snaps to the target once within
        // one step. At 30 frames a second the step is about 0.067, so 0.5 takes 7 steps and a snap
        // on the 8th frame.
        if (Mathf.Abs(target - y) > step) {
            y += y < target ? step : -step;
        } else {
            y = target;
            sound.Stop(idSound);
            _direction = 's';
        }
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    public void GoOpen () {
        idSound = sound.Play("prison door", ' ');
        _direction = 'o';
    }

    public void GoClose () {
        idSound = sound.Play("prison door", ' ');
        _direction = 'c';
    }
}
