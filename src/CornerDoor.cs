/*
 * Slides a door along local Y between its starting height and a closed height of magnitude 0.01,
 * playing the door sound from GoOpen or GoClose and stopping it on arrival. The side is the first
 * character of the name: 'l' gives sign -1 and every other side gives 1. Update moves the door
 * while _direction is 'o' or 'c'; 's' or the initial '\0' means idle.
 */
using UnityEngine;
using System;

public class CornerDoor : MonoBehaviour {

    private float _speed = 0.05f;
    private char _side;
    private char _direction;
    private float _target;
    private float _base;
    private int _sign;
    private float _path;
    private MySounds sound;
    private int idSound;

    void Start () {
        _side = char.Parse(name.Split('_')[0]);
        if (_side == 'l') {
            _sign = -1;
        } else {
            _sign =  1;
        }
        _base = transform.localPosition.y;
        _target = 0.01f;
        sound = FindObjectOfType<MySounds>();
    }

    void Update () {
        if (_direction == 'o') {
            Open();
        }
        if (_direction == 'c') {
            Close();
        }
    }
    
    public void Open () {
        // Opening continues while |y| is below _sign*_base, so for an 'l' door it ends only if the
        // starting height is negative. A door with base 0.2 moving at 0.05 per second takes about
        // 3.8 s from 0.01.
        if (Math.Abs(transform.localPosition.y) - _sign*_base < 0f) {
            transform.localPosition =  new Vector3(transform.localPosition.x, 
                                                    transform.localPosition.y + _sign*_speed*Time.deltaTime, 
                                                    transform.localPosition.z);
        } else {
            // Stops the sound returned by the last GoOpen or GoClose, then snaps to the exact
            // starting height.
            sound.Stop(idSound);
            _direction = 's';
            transform.localPosition = new Vector3 (transform.localPosition.x, _base, transform.localPosition.z);
        }
    }

    public void Close () {
        // Closing ends once |y| is at most 0.01 and snaps to _sign*0.01, keeping the side's sign.
        if (Math.Abs(transform.localPosition.y) - _target > 0f) {
            transform.localPosition =  new Vector3(transform.localPosition.x, 
                                                    transform.localPosition.y - _sign*_speed*Time.deltaTime, 
                                                    transform.localPosition.z);
        } else {
            sound.Stop(idSound);
            _direction = 's';
            transform.localPosition = new Vector3 (transform.localPosition.x, _sign*_target, transform.localPosition.z);
        }
    }

    public void GoOpen () {
        idSound = sound.Play("corner door", ' ');
        _direction = 'o';
    }

    public void GoClose () {
        idSound = sound.Play("corner door", ' ');
        _direction = 'c';
    }
}
