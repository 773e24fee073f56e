/*
 * Slides a text log panel up on each LOG message, keeps it up for a countdown in seconds, then
 * slides it down and clears it. direction drives Update: 'u' shows, 'd' hides, 's' stays put.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogPanel : MonoBehaviour
{
    [SerializeField]
    public Text text;
    private float _speed = 200;
    private bool visible = false;
    Vector2 startPos;
    private char direction = 's';

    private void Awake()
    {
        Messenger<string>.AddListener(GameEvent.LOG, Message);
    }

    private void OnDestroy()
    {
        Messenger<string>.RemoveListener(GameEvent.LOG, Message);
    }

    private void Start()
    {
        startPos = transform.position;
    }

    private void Update()
    {
        if (direction == 'u')
        {
            Show();
        }
        else if (direction == 'd')
        {
            Hide();
        }
    }

    public void Message(string mes)
    {
        if (!visible || direction == 'd')
        {
            visible = true;
            direction = 'u';
            StartCoroutine(Wait());
        }
        SetText(mes);
        // Adding the seconds already counted restarts the countdown from this message: a second
        // message 3 s in makes lifetime 8, and the running loop goes on to 8, 5 s later.
        lifetime += pass;
        pass = 0;
    }

    int pass = 0;
    int lifetime = 5;

    private IEnumerator Wait()
    {
        int i = 0;
        // lifetime is re-read on each pass, so Message can extend a countdown that is already
        // running.
        while (i < lifetime)
        {
            yield return new WaitForSeconds(1);
            pass++;
            i++;
        }
        pass = 0;
        lifetime = 5;
        direction = 'd';
    }

    public void Show()
    {
        if(GetComponent<RectTransform>().offsetMin.y < 0)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + (_speed * Time.deltaTime));
        }
        else
        {
            // Once offsetMin.y is no longer below 0, the panel snaps to the mirror of its starting
            // y and stops.
            transform.position = new Vector2(transform.position.x, -startPos.y);
            direction = 's';
        }
    }

    public void Hide()
    {
        if (transform.position.y > startPos.y)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - (_speed * Time.deltaTime));
        }
        else
        {
            transform.position = new Vector2(transform.position.x, startPos.y);
            direction = 's';
            visible = false;
            // Text builds up across messages until the panel is fully hidden.
            ResetText();
        }
    }

    private void SetText(string mes)
    {
        text.text = text.text + mes + ". ";
    }

    private void ResetText()
    {
        text.text = string.Empty;
    }
}
