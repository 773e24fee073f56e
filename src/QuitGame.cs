/*
 * Quits the application, closing the network client first in network games.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
	// Завершение игры
	public void OnMouseDown()
	{
		if(!GlobalData.modeGameAI)
		{
			Client cl = FindObjectOfType<Client>();
			if(cl != null)
			{
				cl.Close();
			}
		}
		Application.Quit();
	}
}
