/*
 * Holds the turn countdown for network games. TimerAdd creates one per turn and TimerEnd destroys
 * it. Pause and resume are forwarded to its Timer component.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	public bool pause;
	/// <summary>
	/// Non-null while a countdown runs; Plane.OnMouseDown accepts network clicks only then.
	/// </summary>
	public GameObject timer;
	[SerializeField]
	private GameObject timerPref;

	void Start()
	{
		// Timers are not used against AI, so the whole object is switched off.
		if(GlobalData.modeGameAI)
		{
			gameObject.SetActive(false);
		}
	}

	// Добавление таймера
	public void TimerAdd()
	{
		GlobalData.doAction = false;
		pause = false;
		timer = Instantiate(timerPref);
		timer.transform.SetParent(transform);
		timer.transform.localPosition = new Vector2(0, -6);
	}

	// Уничтожение таймера
	public void TimerEnd()
	{
		if(timer != null)
		{
			Destroy(timer);
			timer = null;
		}
	}

	// Пауза таймера
	public void TimerPause()
	{
		// The local pause flag stops repeated calls from toggling the Timer twice.
		if(timer != null && !pause)
		{
			pause = true;
			timer.GetComponent<Timer>().pause = true;
		}
	}

	// Запуск таймера
	public void TimerResume()
	{
		if(timer != null && pause)
		{
			pause = false;
			timer.GetComponent<Timer>().pause = false;
		}
	}
}
