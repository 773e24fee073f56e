/*
 * Opens a garage by shrinking its local Y scale to 0 and closes it by growing Y to 100, at 200
 * units per second, driven by _status 'o', 'c' or 's'. side is the character after the first
 * underscore in the parent's name, which is how GarageManager finds it.
 */
using UnityEngine;

public class Garage : MonoBehaviour {

    public char side { get; set; }
    private float _speed = 200f;
    private char _status;

    void Start () {
        side = char.Parse(transform.parent.name.Split('_')[1]);
        _status = 's';
    }

    void Update () {
        if (_status == 'o') {
            Open();
        } else if (_status == 'c') {
            Close();
        }
    }

    public void Open () {
        // Scale is not clamped, so the last frame can leave Y slightly below 0, or above 100 when
        // closing; at 60 fps each step is about 3.3.
        if (transform.localScale.y > 0f) {
            transform.localScale -= new Vector3 (0f, _speed * Time.deltaTime, 0f);
        } else {
            _status = 's';
        }
    }

    public void Close (){
        if (transform.localScale.y < 100f) {
            transform.localScale += new Vector3 (0f, _speed * Time.deltaTime, 0f);
        } else {
            _status = 's';
        }
    }

    public void DoOpen () {
        _status = 'o';
    }

    public void DoClose () {
        _status = 'c';
    }
}
