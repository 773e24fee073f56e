/*
 * Starts hidden. A BEGAN message shows it and loads the dr scene asynchronously, updating the
 * percentage label and scrollbar each frame until loading is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingBar : MonoBehaviour 
{
	[SerializeField]
	public Text percent = null;
	[SerializeField]
	public Scrollbar bar = null;

	private void Awake()
	{
		Messenger.AddListener("BEGAN", Progress);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("BEGAN", Progress);
	}

	private void Start()
	{
		Hide();
	}

	public void StartLoad()
	{
		StartCoroutine(SceneLoader());
	}

	private IEnumerator SceneLoader()
	{
		var operation = SceneManager.LoadSceneAsync("dr");
		
		while (!operation.isDone)
		{
			// Unity reports the loading phase as 0 to 0.9, so dividing by 0.9 maps it onto 0 to 1;
			// e.g. 0.45 shows as 50%.
			var progress = Mathf.Clamp01(operation.progress / .9f);

			percent.text = ((int)(progress * 100)).ToString() + "%";
			bar.size = progress;

			yield return null;
		}
	}

	public void Progress()
	{
		Show();
		StartLoad();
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
