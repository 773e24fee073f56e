/*
 * Applies a typed nick. In AI mode it writes the nick into the first playersSide seat that still
 * holds the placeholder name, moves the label there and hides the input. In network mode it stores
 * the nick and broadcasts START_CLIENT.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputName : MonoBehaviour
{
    [SerializeField]
    public InputField inputNameAI;
    [SerializeField]
    public InputField inputNameNet;
	[SerializeField]
	public Text yourName;
	
	public void NameCompleteAI()
	{
		if (inputNameAI.text != System.String.Empty)
		{
			GlobalData.nick = inputNameAI.text;

			foreach (char key in GlobalData.playersSide.Keys)
			{
				if (GlobalData.playersSide[key] == "3???3")
				{
					yourName.transform.position = new Vector2(yourName.transform.position.x, inputNameAI.transform.position.y);
					yourName.fontSize = 25;
					yourName.text = GlobalData.nick;

					GlobalData.playersSide[key] = GlobalData.nick;

					inputNameAI.gameObject.SetActive(false);

					// Stopping here means only the first placeholder seat is renamed.
					break;
				}
			}
		}
	}

    public void NameCompleteNetwork()
    {
        if (inputNameNet.text != System.String.Empty)
        {
            GlobalData.nick = inputNameNet.text;
            Messenger.Broadcast("START_CLIENT");
        }
    }
}
