/*
 * Plays a click sound for a UI button when GlobalData.volume is on, choosing the sound by the
 * button object's name.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
	private MySounds sound;

	void Start()
	{
		// The sound player is looked up once in Start, so before that sound is still null.
		sound = FindObjectOfType<MySounds>();
	}
	// Обработка звукового эффекта для кнопок
	public void PlaySound()
	{
		if(GlobalData.volume)
		{
			// Back, mode, quit, replay, finish and start buttons play "click back". The arrows and
			// the add-unit button play "click arrow". AI toggles, options and rules play "click
			// toggle". Any other name stays silent.
			switch (name) 
			{
			case "buttonBackNet": 
				sound.Play("click back", ' ');
				break;
			case "button_back": 
				sound.Play("click back", ' ');
				break;
			case "NetworkButton": 
				sound.Play("click back", ' ');
				break;
			case "AIButton": 
				sound.Play("click back", ' ');
				break;
			case "quitGameBtn": 
				sound.Play("click back", ' ');
				break;
			case "onceAgainBtn": 
				sound.Play("click back", ' ');
				break;
			case "finishBtn": 
				sound.Play("click back", ' ');
				break;
			case "previos": 
				sound.Play("click arrow", ' ');
				break;
			case "next": 
				sound.Play("click arrow", ' ');
				break;
			case "addUnitButton": 
				sound.Play("click arrow", ' ');
				break;
			case "Toggle_AI Foma": 
				sound.Play("click toggle", ' ');
				break;
			case "Toggle_AI Stepan": 
				sound.Play("click toggle", ' ');
				break;
			case "Toggle_AI Erema": 
				sound.Play("click toggle", ' ');
				break;
			case "button_start":
				sound.Play("click back", ' ');
				break;
			case "optionsBtn":
				sound.Play("click toggle", ' ');
				break;
			case "rulesButton":
				sound.Play("click toggle", ' ');
				break;
			default:
				break;
			}
		}
	}
}
