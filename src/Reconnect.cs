using UnityEngine;

/// <summary>
/// Shown when the client could not connect; a click tries again.
/// </summary>
public class Reconnect : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener(GameEvent.RECONNECT, Show);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.RECONNECT, Show);
    }

    private void Start()
    {
        Hide();
    }

    public void OnMouseDown()
    {
        Hide();
        Messenger.Broadcast(GameEvent.START_CLIENT);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
