using UnityEngine;

/// <summary>
/// A bridge's plank barrier: turns up about its end to open and back down to shut.
/// </summary>
public class Barriers : MonoBehaviour {

    private float _speed = 240f;
    private float _openAngle = 80f;
    private float _angle;
    private int _turn;

    void Update () {
        if (_turn != 0) {
            _angle += _turn * _speed * Time.deltaTime;
            if (_angle >= _openAngle || _angle <= 0f) {
                _angle = _turn > 0 ? _openAngle : 0f;
                _turn = 0;
            }
            transform.localRotation = Quaternion.Euler(0f, transform.localEulerAngles.y, _angle);
        }
    }

    public void GoOpen () {
        FindObjectOfType<MySounds>().Play("barrier", ' ');
        _turn = 1;
    }

    public void GoClose () {
        FindObjectOfType<MySounds>().Play("barrier", ' ');
        _turn = -1;
    }
}
