using UnityEngine;

/// <summary>
/// An animated score counter for one side. The "finishPoints" instance has no MenuPanels parent and
/// spawns no flying text.
/// </summary>
public class Points : MonoBehaviour
{
	// Какой игрок будет получать эти очки
	public char side;
	// Добовать ли очки, вычесть ли очки
	private bool _add, _minus;
	// Сколько очков прибавить/вычесть
	private int _addPoints;
	// Что сейчас
	private int _curPoints;
	// Картинка
	private Sprite img;
	[SerializeField]
	public GameObject prefabText;

	void Awake()
	{
		Messenger.AddListener("NEXT_MOVE", OperateVisibility);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("NEXT_MOVE", OperateVisibility);
	}

	void Start()
	{
		if(name != "finishPoints")
		{
			side = GetComponentInParent<MenuPanels>().side;
		}
		_add = false;
		_minus = false;
	}

	public void OperateVisibility()
	{
		// Hides the score of the side whose move it is, except on the panel showing the local
		// player's own name.
		if(name != "finishPoints" && GlobalData.nick != GetComponentInParent<MenuPanels>().holderName.text)
		{
			if(side == GlobalData.whoseMoveSide)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}
	}

	// Скрыть очки игрока
	void Hide()
	{
		transform.localPosition = new Vector2(92, -1.3f);
	}

	// Показать очки игрока на своем месте
	void Show()
	{
		transform.localPosition = new Vector2(0, -1.3f);
	}

	void Update()
	{
		if(_add)
		{
			AddPoints();
		}
		else if(_minus)
		{
			MinusPoints();
		}
	}

	// Добавить очки (сначала будет анимироваться, until конец)
	public void AddPoints()
	{
		// One point per frame: +5 takes five frames. _addPoints reaches zero from either sign.
		if(_addPoints != 0)
		{
			_curPoints++;
			GetComponent<UnityEngine.UI.Text>().text = _curPoints.ToString();
			_addPoints--;
		}
		else
		{
			_add = false;
		}
	}
	// Отнять очки (сначала будет анимироваться, until конец)
	public void MinusPoints()
	{
		if(_addPoints != 0)
		{
			_curPoints--;
			GetComponent<UnityEngine.UI.Text>().text = _curPoints.ToString();
			_addPoints++;
		}
		else
		{
			_minus = false;
		}
	}

	// Установить очки
	public void SetPoints(int points)
	{
		_addPoints = points;
		// Zero points takes the minus branch, which stops next frame with no change.
		if(points > 0)
		{
			_add = true;
		}
		else
		{
			_minus = true;
		}
		if(name != "finishPoints")
		{
			GameObject obj = Instantiate(prefabText);
			obj.transform.SetParent(GameObject.Find("canvas").transform);
			ChangeTexture(points, obj);
			obj.transform.localPosition = new Vector2(0, 0);
			obj.GetComponent<FlyPoints>().StartFly(points, side);
		}
	}

	// Изменить текстуру
	// Начисление очков
	public void ChangeTexture(int number, GameObject obj)
	{
		if(number > 0)
		{
			// A missing sprite resource loads as null.
			img = Resources.Load<Sprite>("img/points_" + number);
		}
		else
		{
			img = Resources.Load<Sprite>("img/pointsMinus_" + Mathf.Abs(number));
		}
		obj.GetComponent<UnityEngine.UI.Image>().sprite = img;
	}
}
