/*
 * Hides its object on Start and shows it when CONNECTION_OK is broadcast. The visible field
 * mirrors the active state so other code can check it before calling Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class OperateNetList : MonoBehaviour 
{
    public bool visible = false;

    private void Awake()
    {
        Messenger.AddListener("CONNECTION_OK", Show);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("CONNECTION_OK", Show);
    }

    private void Start()
    {
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        visible = false;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        visible = true;
    }
}
