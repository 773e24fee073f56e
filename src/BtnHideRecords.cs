/*
 * Broadcasts HIDE_RECORDS through Messenger when OnMoudeDown is called.
 */
using UnityEngine;

public class BtnHideRecords : MonoBehaviour {

    public void OnMoudeDown()
    {
        Messenger.Broadcast(GameEvent.HIDE_RECORDS);
    }
}
