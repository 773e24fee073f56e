/*
 * On Awake it spawns the global prefab, except when GlobalData.startGame is set; then it only
 * clears that flag.
 */
using UnityEngine;

public class GlobalManager : MonoBehaviour 
{
	[SerializeField]
	public GameObject globalPrefab = null;
	public GameObject global { get; set; }

	private void Awake()
	{
		if (GlobalData.startGame)
		{
			GlobalData.startGame = false;
		}
		else
		{
			global = Instantiate(globalPrefab);
		}
	}
}
