/*
 * Drives the small car indicator buttons. On the indicator broadcast each one resets to the idle
 * sprite for its panel's side, and cars bind themselves to a button so they can change its sprite
 * later. A click on a button bound to the player's own active car passes the click to that car and
 * points the camera at it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitImage : MonoBehaviour {
    private GameObject _owner;
    public char _status { get; set; }

    private void Awake() {
        Messenger.AddListener("UNIT_INDICATOR", StartTexture);
    }

    private void OnDestroy() {
        Messenger.RemoveListener("UNIT_INDICATOR", StartTexture);
    }

    private void StartTexture() {
        // The idle state uses status 'i', the same sprite Unit sets when a car returns to the
        // garage.
        _status = 'i';
        ChangeTexture(GetComponentInParent<MenuPanels>().side, _status);
    }

    public void OnMouseDown() {
        // Clicks are ignored after the game ends and on buttons with no owner. Only a player's own
        // car is ever set as owner.
        if (GlobalData.finish || _owner == null) return;
        if (_owner.GetComponent<Unit>()._status != "wait") {
            GameObject cameraFly = GameObject.Find("Main Camera");
            _owner.GetComponent<Unit>().OnMouseDown();
            cameraFly.GetComponent<CameraFly>().TrackUnit(_owner);
        }
    }

    /// <summary>
    ///     <para>Changing indicator status moves.</para>
    /// </summary>
    /// <param name="side">Indicator side.</param>
    /// <param name="status">Indicator status.</param>
    public void ChangeTexture(char side, char status) {
        Sprite texture;
        // The player's own side uses side-specific sprites, as in img/s_a, and other sides share
        // img/unitIndicator_ sprites. The status letter picks the image.
        if (GlobalData.nick == GlobalData.playersSide[side]) {
            texture = Resources.Load<Sprite>("img/" + side + "_" + status);
        }
        else {
            texture = Resources.Load<Sprite>("img/unitIndicator_" + status);
        }
        GetComponent<Image>().sprite = texture;
    }

    /// <summary>
    ///     <para>Set indicator on the player.</para>
    /// </summary>
    /// <param name="unit">Player unit.</param>
    public void SetPlayerUnitIndicator(GameObject unit) {
        // An own car becomes this button's owner, so clicks pass to it. Another player's car only
        // links its sprite updates, and only when its tag equals the last character of this
        // button's name.
        if (GlobalData.nick == unit.GetComponent<Unit>()._nick) {
            unit.GetComponent<Unit>()._btnUnitImg = transform;
            _owner = unit;
        }
        else if (unit.tag == name.Substring(name.Length - 1, 1)) {
            unit.GetComponent<Unit>()._btnUnitImg = transform;
        }
    }
}
