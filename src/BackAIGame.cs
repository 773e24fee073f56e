/*
 * Drives the sliding between the play-against-AI panel and the network-play panel. Back resets the
 * AI setup (toggles, side images, inactive sides, seating, name field, error arrow) and sets a
 * flag, and Update then slides the AI button left until it is back at its start x. BackAway sets a
 * second flag, and Update slides the button right until the AI panel's world x reaches the network
 * panel's, then starts a match if one was flagged as begun. Back's sliding flag is checked first,
 * so while it is set the BackAway slide waits.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackAIGame : MonoBehaviour {
    [SerializeField]
    public Button playWithAI;
    [SerializeField]
    public Button playNet;
    [SerializeField]
    public GameObject panelNet;
    [SerializeField]
    public InputField inputAI;
    [SerializeField]
    public Text nick;
    [SerializeField]
    public Toggle toggleW;
    [SerializeField]
    public Toggle toggleN;
    [SerializeField]
    public Toggle toggleE;
    [SerializeField]
    public Transform imageCont;
    private float _startPos;
    /// <summary>
    /// Slide speed in local units per second, scaled by Time.deltaTime in both directions.
    /// </summary>
    private float _speed = 1500f;
    private bool _back;
    private bool _backAway;
    private GameObject panelAI;

    private void Start() {
        // The starting x is recorded here and is where the backward slide stops.
        _startPos = playWithAI.transform.localPosition.x;
        // The AI panel is looked up by scene object name, so that name must exist when this
        // starts.
        panelAI = GameObject.Find("aiPanel");
    }

    private void ForwardBack() {
        playWithAI.transform.localPosition = new Vector2(playWithAI.transform.localPosition.x - (_speed * Time.deltaTime), playWithAI.transform.localPosition.y);

    }

    private void Update() {
        if (_back) {
            // Movement stops on the first frame the button is at or past its start x, so it can
            // overshoot by up to one frame's step.
            if (playWithAI.transform.localPosition.x > _startPos) {
                ForwardBack();
            }
            else if (_back) {
                _back = false;
            }
        }
        else if (_backAway) {
            GoBackAway();
        }
    }

    public void Back() {
        playWithAI.interactable = true;
        playNet.gameObject.SetActive(true);
        DelErrorArrow();
        ResetToggle();
        // Seating is cleared before the flag starts the slide, so the AI board returns with no
        // assigned sides.
        Actions.ClearPlayerSide();
        _back = true;
        GlobalData.modeGameAI = false;
        inputAI.gameObject.SetActive(true);
        inputAI.text = string.Empty;
        nick.transform.localPosition = new Vector3(0, 203, 0);
        nick.text = "Input Name";
        nick.fontSize = 14;
        // The stored player nick is reset to a fixed value along with the name field.
        GlobalData.nick = "3???3";
    }

    public void BackAway() {
        _backAway = true;
    }

    public void GoBackAway() {
        if (panelAI.transform.position.x < panelNet.transform.position.x) {
            playWithAI.transform.localPosition = new Vector2(playWithAI.transform.localPosition.x + (_speed * Time.deltaTime), playWithAI.transform.localPosition.y);
        }
        else {
            _backAway = false;
            // The match starts only once the slide has finished, and the flag is cleared first so
            // it starts once.
            if (GlobalData.beganMatch) {
                GlobalData.beganMatch = false;
                Actions.StartMatch();
            }
        }
    }

    private void DelErrorArrow() {
        GameObject arrow = GameObject.Find("ArrowError(Clone)");
        if (arrow != null) {
            Destroy(arrow);
        }
    }

    private void ResetToggle() {
        toggleE.isOn = true;
        toggleN.isOn = true;
        toggleW.isOn = true;
        // The seating wheel and every side image go back to no rotation and full opacity, matching
        // the three toggles set on above, and the inactive-side list is emptied to agree with
        // them.
        imageCont.localRotation = Quaternion.identity;
        for (int i = 0; i < imageCont.childCount; i++) {
            Transform child = imageCont.GetChild(i);
            child.localRotation = Quaternion.identity;
            child.GetComponent<RotImage>().SetAlpha(true);
        }
        AddRemoveOpponent.inactivePlayers.Clear();
    }
}
