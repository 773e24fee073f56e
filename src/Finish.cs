/*
 * Ends the game: DoFinish waits GlobalData.waitTime, ranks every player panel into
 * GlobalData.rank, shows the modal window, waits again and broadcasts SHOW_RECORDS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Finish : MonoBehaviour
{
    [SerializeField]
    public GameObject modal;

    public void DoFinish()
    {
        StartCoroutine(Pause());
    }


    private IEnumerator Pause()
    {
        yield return new WaitForSeconds(GlobalData.waitTime);
        Rank();
        modal.GetComponent<ModalWindow>().Display();
        yield return new WaitForSeconds(GlobalData.waitTime);
        Messenger.Broadcast(GameEvent.SHOW_RECORDS);
    }

    private void Rank()
    {
        MenuPanels[] panels = GameObject.FindObjectsOfType<MenuPanels>();

        int j = 1;
        foreach (MenuPanels el in panels)
        {
            // Final score is panel points minus numberMoves/4 in integer division, e.g. 40 points
            // after 22 moves gives 40 - 5 = 35.
            string[] tmp = { el.holderName.text,
                (int.Parse(el.points.text) - GlobalData.numberMoves/4).ToString() };
            GlobalData.rank.Add(j, tmp);
            j++;
        }

        // Adjacent swaps over keys 1 to j-1 sort descending by score; four passes fully order up
        // to five entries.
        for (int k = 0; k < 4; k++)
        {
            for (int i = 2; i < j; i++)
            {
                if (int.Parse(GlobalData.rank[i][1]) > int.Parse(GlobalData.rank[i - 1][1]))
                {
                    string[] t = GlobalData.rank[i];
                    GlobalData.rank[i] = GlobalData.rank[i - 1];
                    GlobalData.rank[i - 1] = t;
                }
            }
        }
    }

    public void OnMouseDown()
    {
        // Clicks after the game has finished are ignored.
        if (GlobalData.finish)
        {
            return;
        }

        Actions.EndGame();
    }
}
