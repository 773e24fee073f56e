/*
 * A click is refused with a message while three players are inactive. If a name was entered, it
 * calls BackAway on BackAIGame and sets beganMatch; otherwise it points an arrow at the name
 * field, creating the arrow only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour 
{
    [SerializeField]
    public Text yourName = null;
	[SerializeField]
	public InputField inputName = null;
	[SerializeField]
	private GameObject prefabArrow = null;
	
	private GameObject _arrow = null;

	public void OnMouseDown()
	{
        if (AddRemoveOpponent.inactivePlayers.Count == 3)
        {
            Actions.LogMessage("Choise opponent");
            return;
        }

		if (yourName.text != "Input Name" && yourName.text != string.Empty)
		{
			BackAIGame bg = FindObjectOfType<BackAIGame>();
			bg.BackAway();

            GlobalData.beganMatch = true;
		}
		else
		{
			ShowArrowError();
		}
	}

	private void ShowArrowError()
	{
		if (_arrow == null)
		{
            _arrow = Instantiate(prefabArrow);
            _arrow.transform.SetParent(inputName.transform);
            // Sets the arrow left of the field's centre by half the field width plus a third of
            // the arrow width.
            _arrow.transform.localPosition = new Vector2(-(inputName.GetComponent<RectTransform>().rect.width / 2) - _arrow.GetComponent<RectTransform>().rect.width / 3, 0);
		}
	}
}
