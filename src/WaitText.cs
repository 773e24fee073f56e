using UnityEngine;

/// <summary>
/// "Waiting for other players": shown once this player is ready, until the server's "ready".
/// </summary>
public class WaitText : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener(GameEvent.WAIT, Show);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.WAIT, Show);
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }
}
