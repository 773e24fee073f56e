/*
 * A records panel that opens on the "SHOW_RECORDS" message and closes on "HIDE_RECORDS", growing
 * or shrinking its scale by 0.2 each frame in Update. Once fully grown, in AI mode it loads,
 * sorts, shows and saves local records. Otherwise it sends the player's points as a "records" net
 * message, and the public DoRecordNet later shows a given list and position the same way.
 * DisplayRecords fills the child rows, and SetColor highlights the row matching the stored
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RecordsManager : MonoBehaviour
{
    private bool scalePlus=false;
    private bool scaleMinus=false;

    RecordLocal local = null;
    RecordNet net = null;

    /// <summary>
    /// Listeners are removed in OnDestroy rather than OnDisable, so they stay registered after
    /// Start deactivates the panel.
    /// </summary>
    private void Awake()
    {
        Messenger.AddListener("SHOW_RECORDS", DisplayPanel);
        Messenger.AddListener("HIDE_RECORDS", HidePanel);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("SHOW_RECORDS", DisplayPanel);
        Messenger.RemoveListener("HIDE_RECORDS", HidePanel);
    }

    void Update()
    {
        if(scalePlus)
        {
            ScalePlus();
        }
        else if (scaleMinus)
        {
            ScaleMinus();
        }
    }

    void Start()
    {
        // Starting at zero scale lets ScalePlus grow the panel from nothing.
        transform.localScale = Vector3.zero;
        Hide();
    }

    void DisplayPanel()
    {
        Show();
        scalePlus = true;
        scaleMinus = false;
    }

    void HidePanel()
    {
        scaleMinus = true;
        scalePlus = false;
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    void ScaleMinus()
    {
        // The panel shrinks until y is no longer above 0, then stops and deactivates.
        if(transform.localScale.y > 0)
        {
            transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
        }
        else
        {
            scaleMinus = false;
            Hide();
        }
    }

    void ScalePlus()
    {
        // From 0, five steps of 0.2 bring the scale to about 1. The next frame finds it not below
        // 1 and loads the records once.
        if (transform.localScale.y < 1)
        {
            transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
        }
        else
        {
            scalePlus = false;
            if (GlobalData.modeGameAI)
            {
                DoRecordLocal();
            }
            else
            {
                Actions.SendNetMessage("records", GlobalData.yourPoints.ToString());
            }
        }
    }

    private void DoRecordLocal()
    {
        local = new RecordLocal();
        local.DeserializeRecords();
        Node[] nodes = local.ManageSort();
        DisplayRecords(nodes);
        local.SerializeRecords();
    }

    public void DoRecordNet(List<object> data, int in10)
    {
        net = new RecordNet();
        net.SetPos(in10);
        Node[] nodes = net.ConvertArrayToNode(data);
        DisplayRecords(nodes);
    }

    private void DisplayRecords(Node[] nodes)
    {
        // Rows 0–9 hold the top ten, and a null entry among them stops filling. Row 10 shows the
        // player with rank "..." when GlobalData.in10 is false.
        for (int i = 0; i < 11; i++)
        {
            Transform rec = transform.GetChild(i);
            if (i < 10 && nodes[i] == null)
            {
                break;
            }

            if (i == 10 && (!GlobalData.in10))
            {
                rec.GetComponent<Record>().SetRank("...");
                rec.GetComponent<Record>().SetName(GlobalData.nick);
                rec.GetComponent<Record>().SetPoints(GlobalData.yourPoints);
                SetColor(rec ,i);
                continue;
            }

            if(i < 10)
            {
                rec.GetComponent<Record>().SetRank((i + 1).ToString());
                rec.GetComponent<Record>().SetName(nodes[i].GetName());
                rec.GetComponent<Record>().SetPoints(nodes[i].GetPoints());
                SetColor(rec, i);
            }
        }
    }

    private void SetColor(Transform rec, int pos)
    {
        if ((local != null && pos == local.position) || (net != null && pos == net.position))
        {
            // The first three children of the row are tinted semi-transparent yellow.
            for (int i = 0; i < 3; i++)
            {
                Transform tr = rec.GetChild(i);
                tr.GetComponent<Text>().color = new Color(1, 1, 0, 0.7f);
            }
        }
    }
}
