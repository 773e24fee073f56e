using UnityEngine;
using UnityEngine.UI;

public class ModalWindow : MonoBehaviour 
{
    private bool toLeft;            // bool for moving toLeft
    private bool toRight;           // bool for moving toRight

    // Awake
    private void Awake() 
    {
        Messenger.AddListener("SHOW_RECORDS", DoLeft);              // connect SHOW_RECORDS listener
        Messenger.AddListener("HIDE_RECORDS", DoRight);             // connect HIDE_RECORDS listener
    }
    // OnDestroy
    private void OnDestroy() 
    {
        Messenger.RemoveListener("SHOW_RECORDS", DoLeft);           // delete SHOW_RECORDS listener
        Messenger.RemoveListener("HIDE_RECORDS", DoRight);          // delete HIDE_RECORDS listener
    }

    private void Start() 
    {
        // Update stops while the object is inactive, so slides only play after Display. Listeners
        // stay connected until OnDestroy.
        Hide();
    }

    private void Update() 
    {
        if(toLeft)              // if toLeft clicked
        {
            PanelToLeft();  
        }
        else if(toRight)        // else if toRight clicked
        {
            PanelToRight();
        }
    }

    // Hide window
    private void Hide()
    {
        gameObject.SetActive(false);
    }

    // Show window
    private void Show()
    {
        gameObject.SetActive(true);
    }

    // Display this window
    public void Display()
    {
        // This must run before the lookups below, because GameObject.Find skips inactive objects,
        // so any finish objects under this window need it active.
        Show();         // show this window

        string res = string.Empty;

        // get result transform
        Transform result = transform.GetChild(2);
        // if connection lost
        if (GlobalData.lost)
        {
            res = "Connection lost!";
        }
        // else if you win
        else if (GlobalData.nick == GlobalData.rank[1][0])
        {
            res = "Congratulations! " + GlobalData.nick + ", You Win";
        }
        // else you lose
        else
        {
            res = "You Lose, \n" + GlobalData.whoseMoveName;
        }
        // display winner string
        result.GetComponent<Text>().text = res;

        // loop for set data about owners in show result
        foreach (int i in GlobalData.rank.Keys)
        {
            // find finish object
            GameObject finish = GameObject.Find("finish_" + i);
            // set owner name
            Transform name = finish.transform.GetChild(1);
            name.GetComponent<Text>().text = GlobalData.rank[i][0];
            // set text color
            SetColor(name, GlobalData.rank[i][0]);

            // set owner place
            Transform place = finish.transform.GetChild(0);
            place.GetComponent<Text>().text = i.ToString();
            // set text color
            SetColor(place, GlobalData.rank[i][0]);

            // set owner points
            Transform points = finish.transform.GetChild(2);
            // if points avaible
            if (int.Parse(GlobalData.rank[i][1]) != 0)
            {
                // set GlobalData.rank[i][1] owner points
                points.GetComponent<Points>().SetPoints(int.Parse(GlobalData.rank[i][1]));
            }
            // else 0 points
            else
            {
                points.GetComponent<Text>().text = "0";
            }
            // set text color
            SetColor(points, GlobalData.rank[i][0]);

            // set your points
            SetYourPoints(int.Parse(GlobalData.rank[i][1]), GlobalData.rank[i][0]);
        }
    }

    // Set text color
    private void SetColor(Transform obj, string name)
    {
        // if nickname equal name
        if(GlobalData.nick == name)
        {
            // set color yellow
            obj.GetComponent<Text>().color = new Color(255f/255f, 255f/255f, 0f, 0.7f);
        }
    }
    // Set your points
    private void SetYourPoints(int pts, string name)
    {
        // if nickname equalt name
        if(GlobalData.nick == name)
        {
            // set yourPoints
            GlobalData.yourPoints = pts;
        }
    }

    // ----------------- ANIMATION ---------------------

    // DoLeft
    private void DoLeft()
    {
        // Clearing the opposite flag means Update never runs both slides, and the latest event
        // wins.
        toLeft = true;
        toRight = false;
    }
    // DoRight
    private void DoRight()
    {
        toRight = true;
        toLeft = false;
    }
    // PanelToLeft
    private void PanelToLeft()
    {
        // The step is 10 units per frame, so speed follows frame rate. The slide from -28 to -208
        // takes 18 frames.
        if(transform.localPosition.x > -208f)
        {
            transform.localPosition = new Vector2(transform.localPosition.x - 10f, 
                transform.localPosition.y);
        }
        else
        {
            toLeft = false;
        }
    }
    // PanelToRight
    private void PanelToRight()
    {
        if(transform.localPosition.x < -28f)
        {
            transform.localPosition = new Vector2(transform.localPosition.x + 10f, 
                transform.localPosition.y);
        }
        else
        {
            toRight = false;
        }
    }
}
