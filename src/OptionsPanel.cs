/*
 * Each DoShowHide call flips the target. Update then slides the panel down toward the options
 * button's y, or back up to its starting y, at 200 units per second and snaps it on arrival.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class OptionsPanel : MonoBehaviour 
{
	[SerializeField]
	public GameObject optionsBtn = null;

	private bool show = false, run = false;
	private Vector2 startPos;

	private float _speed = 200;
	
	private void Start()
	{
		startPos = transform.position;
	}

	private void Update()
	{
		if (run)
		{
			if (show)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}
	}

	public void DoShowHide()
	{
		show = !show;
		run = true;
	}

	public void Show()
	{
		// The stop test compares world y, but the step is applied to local y, so the step is
		// measured in parent units.
		if (transform.position.y > optionsBtn.transform.position.y)
		{
			transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - _speed * Time.deltaTime);
		}
		else
		{
			transform.position = new Vector2(transform.position.x, optionsBtn.transform.position.y);
			run = false;
		}
	}

	public void Hide()
	{
		if (transform.position.y < startPos.y)
		{
			transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + _speed * Time.deltaTime);
		}
		else
		{
			transform.position = new Vector2(transform.position.x, startPos.y);
			run = false;
		}
	}
}
