/*
 * PlayAI fills the four seats with the player's nick and three AI names and hides the network
 * button. Update then slides the AI button right at 1500 units per second until its x reaches the
 * negated x of aiPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithAIGame : MonoBehaviour 
{
    [SerializeField]
    public Button playWithAI = null;
    [SerializeField]
    public Button playNet = null;

    private bool _start;
    private float _showPos;
    private float _speed = 1500f;

    public void PlayAI()
    {
        // The target is the negated panel x, so an aiPanel at -600 sends the button to 600; the
        // last step can carry it past that point.
        _showPos = -GameObject.Find("aiPanel").transform.localPosition.x;
        _start = true;
        playNet.gameObject.SetActive(false);
        playWithAI.interactable = false;

        GlobalData.modeGameAI = true;

        GlobalData.playersSide['s'] = GlobalData.nick;
        GlobalData.playersSide['w'] = "AI Erema";
        GlobalData.playersSide['n'] = "AI Stepan";
        GlobalData.playersSide['e'] = "AI Foma";
    }

    void ForwardBack()
    {
        playWithAI.transform.localPosition = new Vector2(playWithAI.transform.localPosition.x + _speed * Time.deltaTime, playWithAI.transform.localPosition.y);
    }

    private void Update()
    {
        if (_start)
        {
            if (playWithAI.transform.localPosition.x < _showPos)
            {
                ForwardBack();
            }
            else
            {
                _start = false;
            }
        }
    }
}
