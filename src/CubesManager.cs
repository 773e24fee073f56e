/*
 * Recreates the pair of dice whenever SHOW_DROP_CUBE_BTN is broadcast, first destroying any dice
 * left from the previous move.
 */
using UnityEngine;

public class CubesManager : MonoBehaviour
{
	[SerializeField] 
	public GameObject cubePrefab;

	private void Awake()
	{
		Messenger.AddListener(GameEvent.SHOW_DROP_CUBE_BTN, ShowCubes);			
	}
	
	/// <summary>
	/// Unsubscribing keeps Messenger from calling ShowCubes on a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		Messenger.RemoveListener(GameEvent.SHOW_DROP_CUBE_BTN, ShowCubes);
	}		

	// Создаем кубики
	public void ShowCubes()
	{
		DeleteOldCubes();
	
		// Both dice come from one prefab and differ only by position; the negative x of the second
		// makes it die index 0 in Cubes.Start.
		var cube = Instantiate(cubePrefab);
		cube.transform.SetParent(gameObject.transform);
		cube.transform.localPosition = new Vector3(0.07f, 0, 1.67f);
		cube.transform.localRotation = Quaternion.identity;

		var cube2 = Instantiate(cubePrefab);
		cube2.transform.SetParent(gameObject.transform);
        cube2.transform.localPosition = new Vector3(-0.25f, 0, 1.67f);
		cube2.transform.localRotation = Quaternion.identity;
	}

	// Удаляем кубики с предыдущего хода
	public void DeleteOldCubes()
	{
		Cubes[] cubes = GameObject.FindObjectsOfType<Cubes>();
		if(cubes != null)
		{
			foreach(Cubes cube in cubes)
			{
				cube.Hide();
			}
		}		
	}	
}
