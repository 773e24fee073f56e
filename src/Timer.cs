using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
	private bool againe = false;

	private int waitTime = 30;

	public bool pause {get; set;}

	void Start()
	{
		StartTimer();
	}

	// Метод запуска таймера
	public void StartTimer()
	{
		pause = false;
		StartCoroutine(DoTimer());
	}

	// Подсчет секунд
	IEnumerator DoTimer()
	{
		ResetColor();
		// Выводим каждую секунду
		for(int time = waitTime; time >= 0; time--)
		{
			// Кол-во секунд
			SetText(time);
			// Смена цвета секунд
			if(time < 5)
			{
				SetColor();
			}
			else
			{
				ResetColor();
			}
			// Подсчет секунд
			yield return new WaitForSeconds(1);
			// Режим паузы
			while(pause)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// Если время истекло без действий, освобождаем игрока, который не ходил
		if(GlobalData.nick == GlobalData.whoseMoveName && !GlobalData.finish && !GlobalData.doAction)
		{
			GlobalData.inactive++;
			if(GlobalData.inactive == 3)
			{
				Actions.EndGame();
			}
			Actions.SendNetMessage("timer");
		}
	}

	// Установить значение секунд
	public void SetText(int time)
	{
		GetComponent<UnityEngine.UI.Text>().text = time.ToString();
	}

	// Установить цвет текста
	void SetColor()
	{
		GetComponent<UnityEngine.UI.Text>().color = new Color(1,0,0,1);
	}

	// Установить изначальный цвет текста
	void ResetColor()
	{
		GetComponent<UnityEngine.UI.Text>().color = new Color(0,0,0,1);
	}
}
