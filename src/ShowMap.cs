using UnityEngine;

/// <summary>
/// The button that flies the camera back to the whole board; shown while the camera follows a car.
/// </summary>
public class ShowMap : MonoBehaviour {

    void Awake () {
        Messenger.AddListener("SHOW_MAP", Hide);
    }

    void OnDestroy () {
        Messenger.RemoveListener("SHOW_MAP", Hide);
    }

    void Start () {
        Hide();
    }

    public bool GetStatus () {
        return gameObject.activeSelf;
    }

    public void Show () {
        gameObject.SetActive(true);
    }

    public void Hide () {
        gameObject.SetActive(false);
    }

    public void OnMouseDown () {
        Messenger.Broadcast("SHOW_MAP");
    }
}
