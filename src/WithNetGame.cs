/*
 * Drives the network menu button. ShowPlane slides it toward the negated x of netPanel and resets
 * the name input and net list. Back closes any running client, clears network state and seat
 * names, and slides the button home. BackAway moves it left until netPanel passes aiPanel, then
 * starts the match if one was requested. Update runs one motion at a time, and the show or back
 * slide takes precedence over BackAway.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WithNetGame : MonoBehaviour
{
    [SerializeField]
    public Button networkButton = null;
    [SerializeField]
    public Button AIButton = null;
    [SerializeField]
    public InputField inputName = null;
    [SerializeField]
    public Text inputNameTitle = null;
	[SerializeField]
	public GameObject panelAI = null;
	[SerializeField]
	public GameObject panelNet = null;

    private bool _start, _backAway;
	private float _speed = 1500f;
    private float _direction, _targetPos;
    private float _basePos, _showPos;

	private void Start()
	{
        // _basePos is read once, so home is wherever the button sits at Start.
        _basePos = networkButton.transform.localPosition.x;
	}

	public void ShowPlane ()
    {
        _showPos = -GameObject.Find("netPanel").transform.localPosition.x;

        // Move subtracts _direction times the step from x, so 1 moves the button left and Back's
        // -1 moves it right.
        _direction = 1f;
        _targetPos = _showPos;

        AIButton.gameObject.SetActive(false);
		networkButton.interactable = false;
		
        _start = true;

        RefreshNetPlane();
    }

    public void RefreshNetPlane()
    {
        if(GlobalData.modeGameAI)
        {
            GlobalData.modeGameAI = false;
        }

        inputName.gameObject.SetActive(true);
        inputName.text = string.Empty;
        inputNameTitle.gameObject.SetActive(true);

        OperateNetList ol = FindObjectOfType<OperateNetList>();

        if (ol != null)
        {
            if (ol.visible)
            {
                ol.Hide();
            }
        }
    }

    void Move()
    {
        networkButton.transform.localPosition = new Vector2(networkButton.transform.localPosition.x - _direction * _speed * Time.deltaTime, networkButton.transform.localPosition.y);
    }

	private void Update()
	{
        if (_start)
        {
            // Within 30 units it snaps x to the target and y to 0, because a 1500 units per second
            // step can pass the target; at 60 fps one step is 25 units.
            if (Math.Abs(_targetPos - networkButton.transform.localPosition.x) > 30)
            {
                Move();
            }
            else
            {
                _start = false;
                networkButton.transform.localPosition = new Vector2(_targetPos, 0);

                if (_targetPos == _basePos)
                {
                    AIButton.gameObject.SetActive(true);
                }
            }
        }
        else if (_backAway)
        {
            GoBackAway();
        }
	}

    public void Back()
    {
		networkButton.interactable = true;
		GlobalData.nick = "3???3";

        // When ButtonMenu reports false, the nick and button are reset but the slide and network
        // cleanup are skipped.
        if (!GetComponent<ButtonMenu>().GetStatus())
        {
            return;
        }

        Client c = FindObjectOfType<Client>();

        if (c.start)
        {
            c.Close();
        }

        Reconnect rec = FindObjectOfType<Reconnect>();

        if (rec != null)
        {
            rec.Hide();
        }

        GlobalData.numberNetPlayers = 0;
        Actions.LogMessage(string.Empty);
        GlobalData.lost = false;

        _direction = -1f;
        _targetPos = _basePos;
        _start = true;

        // Rebuilds the seat dictionary with empty names under s, w, n and e, the keys other code
        // indexes directly.
        GlobalData.playersSide.Clear();
        GlobalData.playersSide.Add('s', string.Empty);
        GlobalData.playersSide.Add('w', string.Empty);
        GlobalData.playersSide.Add('n', string.Empty);
        GlobalData.playersSide.Add('e', string.Empty);
    }

	public void BackAway()
	{
		_backAway = true;
	}

	public void GoBackAway()
	{
		if (panelNet.transform.position.x > panelAI.transform.position.x)
		{
			networkButton.transform.localPosition = new Vector2(networkButton.transform.localPosition.x - _speed * Time.deltaTime, networkButton.transform.localPosition.y);
		}
		else
		{
			_backAway = false;
			if (GlobalData.beganMatch)
			{
				GlobalData.beganMatch = false;
				Actions.StartMatch();
			}
		}
	}
}
