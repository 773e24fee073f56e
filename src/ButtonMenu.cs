/*
 * Switches a menu button's image between full brightness and a dark, half-transparent tint, and
 * reports which state it is in. The status flag makes repeated calls with the same state do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMenu : MonoBehaviour {

    private bool _status;

    private void Start() {
        _status = true;
    }

    public void Active() {
        if (!_status) {
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            _status = true;
        }
    }
    public void Inactive() {
        if (_status) {
            // Inactive means RGB 0.2 at alpha 0.5, against plain white at full alpha when active.
            GetComponent<Image>().color = new Color(0.2f, 0.2f, 0.2f, 0.5f);
            _status = false;
        }
    }

    public bool GetStatus() {
        return _status;
    }
}
