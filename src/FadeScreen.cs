/*
 * Once start is set, each frame raises the black overlay's alpha by 1.5 per second, and past 0.98
 * (about 0.65 s) it loads the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeScreen : MonoBehaviour 
{
	public bool start;
	private float _alpha;

	private void Update()
	{
		if (start)
		{
			Fade();
		}
	}

	public void Fade()
	{
		_alpha += 1.5f * Time.deltaTime;

		GetComponent<Renderer>().material.SetColor("_Color", new Color(0, 0, 0, _alpha));

		if (_alpha > 0.98)
		{
			SceneManager.LoadScene("start");
		}
	}
}
