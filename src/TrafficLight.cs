using UnityEngine;

/// <summary>
/// The light at a side's start plane; its id is that plane's number, taken from the name, e.g.
/// "traffic_49".
/// </summary>
public class TrafficLight : MonoBehaviour {

    public string id;

    void Start () {
        id = name.Split('_')[1];
    }

    public void SetRed () {
        SetColor(new Color(1f, 0f, 0f, 1f));
    }

    public void SetYellow () {
        SetColor(new Color(1f, 1f, 0f, 1f));
    }

    public void SetGreen () {
        SetColor(new Color(0f, 1f, 0f, 1f));
    }

    private void SetColor (Color color) {
        GetComponent<Renderer>().material.SetColor("_Color", color);
    }
}
