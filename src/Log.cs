using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's message line; on the server's "start" it counts down and then starts the match.
/// </summary>
public class Log : MonoBehaviour
{
    private int countdown = 3;

    public void ChangeText(string message)
    {
        GetComponent<Text>().text = message;
    }

    public void StartTimer()
    {
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        for (int i = countdown; i > 0; i--)
        {
            ChangeText("The game starts in " + i);
            yield return new WaitForSeconds(1);
        }
        ChangeText(string.Empty);
        GlobalData.beganMatch = true;
        FindObjectOfType<WithNetGame>().BackAway();
    }
}
