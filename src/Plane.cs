/*
 * Board cell behaviour. Each cell reads its role and number from its object name and flags special
 * cells. For a selected unit and dice value, it decides whether it becomes a move target, an
 * attack target, or a cell that blocks the path. DetectPlane is the entry point for each cell. It
 * records path waypoints and then hands off to ZonaMove, Disable or Occupy. All three use
 * EnablePlanes and RotateField to compare cells in the moving side's own numbering. The outcome is
 * kept in the cell's _status string, in the unit's _enablePlane and path, and in shared GlobalData
 * flags. A click on an enable or attack cell then starts the move.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Plane : MonoBehaviour
{
	/// <summary>
	/// Unit standing on this cell; Occupy, JumpDetectPlane and PushFromZona read its side or act on
	/// it when the status is occupy or attack.
	/// </summary>
	public GameObject _unitOn { get; set;}
	// Текущее состояние клетки
	public string _status { get; set;}
	// Номер клетки
	public int _number { get; set;}
	// Роль клетки (единица поля, начало дома и т.д.)
	public char _role { get; set;}
	// Угловая клетка
	public bool _corner { get; set;}
	// Jump forward plane
	public bool _jumpForward { get; set;}
	// Jump backward plane
	public bool _jumpBackward { get; set;}
	// Зона (лучник)
	public bool _zona { get; set;}
	// Звук
	private MySounds sound;
	// Переменные анимации alpha слоя
	private float _alpha;
	/// <summary>
	/// _click keeps the fade running in Update; _dir is true while the green alpha rises and false
	/// once it starts to fall.
	/// </summary>
	private bool _click, _dir;

	void Start()
	{
		sound = FindObjectOfType<MySounds>();
		_status = "disable";
		// Names follow role_number, e.g. "p_7" gives role 'p' and number 7; a name without an
		// underscore or with a role longer than one character throws here.
		_number = int.Parse(name.Split('_')[1]);
		_role = char.Parse(name.Split('_')[0]);
		_corner = false;
		_jumpForward = false;
		_jumpBackward = false;
		_zona = false;
		// Special field cells repeat every 12 numbers, once per side, and only 'p' cells get these
		// flags.
		if((_number == 4 || _number == 16 || _number == 28 || _number == 40) && _role == 'p')
		{
			_zona = true;
		}
		else if((_number == 7 || _number == 19 || _number == 31 || _number == 43) && _role == 'p')
		{
			_corner = true;
		}
		else if((_number == 3 || _number == 15 || _number == 27 || _number == 39) && _role == 'p')
		{
			_jumpForward = true;
		}
		else if((_number == 11 || _number == 23 || _number == 35 || _number == 47) && _role == 'p')
		{
			_jumpBackward = true;
		}
	}

	void Update()
	{
		// Анимация alpha слоя
		if(_click)
		{
			Alpha();
		}
	}

	void Alpha()
	{
		// Alpha rises at 1.5 per second until it passes 0.4, then falls; starting from 0 the peak
		// takes about 0.27 s.
		if(_alpha > 0.4f || !_dir)
		{
			_dir = false;
			_alpha -= 1.5f * Time.deltaTime;
			GetComponent<Renderer>().material.SetColor("_Color", new Color(0.0f, 1.0f, 0.0f, _alpha));
			// At 0.04 or below the fade ends and the plain material replaces the tinted one.
			if(_alpha <= 0.04)
			{
				_click = false;
				Material mat = Resources.Load("Materials/alpha_plane") as Material;
				GetComponent<Renderer>().material = mat;
			}
		}
		else
		{
			if(_alpha <= 0.4f && _dir)
			{
				_alpha += 1.5f * Time.deltaTime;
				GetComponent<Renderer>().material.SetColor("_Color", new Color(0.0f, 1.0f, 0.0f, _alpha));
			}
		}
	}

	// Включение анимации alpha слоя
	public void Click()
	{
		// The highlight shows only in network games and only when the local player is the one to
		// move.
		if(!GlobalData.modeGameAI && GlobalData.whoseMoveName == GlobalData.nick)
		{
			_click = true;
			_dir = true;
			Material mat = Resources.Load("Materials/click") as Material;
			GetComponent<Renderer>().material = mat;
		}
	}

	// Обрабатывает нажатия на клетку в случае статуса клетки enable и attack.
	// Инициирует передвижение юнита, заканчивая ход.
	public void OnMouseDown()
	{
		Click();
		// In network games a click counts only while a turn timer exists.
		if(GlobalData.modeGameAI || FindObjectOfType<TimerManager>().timer != null)
		{
			if(GlobalData.unitChoised != null)
			{
				if(GlobalData.playersSide[GlobalData.whoseMoveSide] == GlobalData.nick)
				{
					if(_status == "enable" || _status == "attack")
					{
						// GlobalData.click lets one click through per move, so a second press
						// before it is reset does nothing.
						if(GlobalData.click)
						{
							return;
						}
						else
						{
							GlobalData.click = true;
						}
						// Не сетевая игра
						if(GlobalData.modeGameAI)
						{
							if(_status == "attack")
							{
								Actions.AttackEffect(false);
							}
							else
							{
								// Передвижение юнита с очками
								Actions.UnitGo();
							}
						}
						else // сетевая игра
						{
							// Network move: perform it, stop the countdown, then tell the other
							// players.
							Actions.DoAction();
							Actions.PauseTimer();
							Actions.SendNetMessage("move");
						}
					}
				}
			}
		}
	}

	public void DetectPlane(GameObject unit, int cube)
	{
		// Path detection runs first for every cell whatever its status, so the shared path flag
		// sees each cell.
		DetectPath(unit, cube);
		if(unit.GetComponent<Unit>()._status == "zona")
		{
			ZonaMove(unit, cube);
		}
		else if(_status == "disable")
		{
			Disable(unit, cube);
		}
		else if(_status == "occupy" || _status == "attack")
		{
			Occupy(unit, cube);
		}
	}

	// Метод по минусу номера клетки, в зависимости от стороны игрока
	int MinusAll()
	{
		// Offset in blocks of 12 cells for the moving side: s 0, w 1, n 2, any other side 3.
		if(GlobalData.whoseMoveSide == 's')
		{
			return 0;
		}
		else if(GlobalData.whoseMoveSide == 'w')
		{
			return 1;
		}
		else if(GlobalData.whoseMoveSide == 'n')
		{
			return 2;
		}
		return 3;
	}
	// Метод по минусу номера клетки, в зависимости от стороны игрока
	int MinusCenter()
	{
		// Offset for home cells and for cells behind the side's start; w and the fallback side are
		// swapped compared with MinusAll.
		if(GlobalData.whoseMoveSide == 's')
		{
			return 0;
		}
		else if(GlobalData.whoseMoveSide == 'w')
		{
			return 3;
		}
		else if(GlobalData.whoseMoveSide == 'n')
		{
			return 2;
		}
		return 1;
	}
	// Метод по вычислению номера клетки, в зависимости от стороны игрока
	public int RotateField(GameObject plane)
	{
		// Home cells are only shifted forward by the center offset.
		if(plane.GetComponent<Plane>()._role == 'h')
		{
			return plane.GetComponent<Plane>()._number + MinusCenter() * 12;
		}
		else
		{
			// Field cells subtract the side's offset. For side 'w', cell 20 gives 8, and cell 13
			// gives 1, which becomes 49. Cell 5 gives -7, so it uses 5 + 3·12 = 41 instead.
			if((plane.GetComponent<Plane>()._number - MinusAll() * 12) > 0)
			{
				if((plane.GetComponent<Plane>()._number - MinusAll() * 12) == 1)
				{
					return 49;
				}
				else
				{
					return plane.GetComponent<Plane>()._number - MinusAll() * 12;
				}
			}
			else
			{
				return plane.GetComponent<Plane>()._number + MinusCenter() * 12;
			}
		} 
	}

	int From(GameObject unit)
	{
		int from = RotateField(unit.GetComponent<Unit>()._onPlane);
		// 49 stands for the start cell; until the unit is heading home it counts as 1.
		if(from == 49 && !unit.GetComponent<Unit>()._homeward)
		{
			from = 1;
		}
		// Reaching relative 43 or later switches the unit to homeward for good, and any call to
		// From can make that change.
		if(from >= 43 && !unit.GetComponent<Unit>()._homeward)
		{
			unit.GetComponent<Unit>()._homeward = true;
		}
		return from;
	}

	// Детекция пути юнита
	public void DetectPath(GameObject unit, int cube)
	{
		// GlobalData.path is shared by all cells. It is set when the cell under the unit is
		// visited. The next corner strictly between the unit's cell number and that number plus
		// the dice then becomes the unit's waypoint, and the flag is cleared. Raw cell numbers are
		// used, and only cells visited after the unit's own cell can be chosen.
		if(!GlobalData.path && unit.GetComponent<Unit>()._onPlane.GetHashCode() == gameObject.GetHashCode())
		{
			GlobalData.path = true;
		}
		else if(GlobalData.path)
		{
			if(_corner && _number < unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number + cube
				&& _number > unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number)
			{
				unit.GetComponent<Unit>().path = this.gameObject;
				GlobalData.path = false;
			}
		}
	}

	// Промежуточный метод для отключения клетки
	public void Disable(GameObject unit, int cube)
	{
		if(!EnablePlanes(unit))
		{
			return;
		}
		// A free cell becomes the target only when it lies exactly dice steps ahead in the side's
		// numbering.
		if(RotateField(this.gameObject) == (From(unit) + cube))
		{
			_status = "enable";
			unit.GetComponent<Unit>()._enablePlane = this.gameObject;
			// Если юнит идет в дом с игрового поля не с центральной клетки, то путь лежит через центральную клетку
			if(_role == 'h' && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._role == 'p'
				&& unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number != GlobalData.centrPlane[GlobalData.whoseMoveSide])
			{
				// The side's center cell is looked up by the name p_ plus its number from
				// GlobalData.centrPlane.
				unit.GetComponent<Unit>().path = GameObject.Find("p_" + GlobalData.centrPlane[GlobalData.whoseMoveSide]);
			}
		}
	}

	// Метод определяет состояние клетки в зависимости от юнита
	public bool EnablePlanes(GameObject unit)
	{
		// Cells with roles d, s, w, n and e are never move targets.
		if(_role == 'd' || _role == 's' || _role == 'w' || _role == 'n' || _role == 'e')
		{
			return false;
		}
		// Units in zona status may enter only 'z' cells or cells numbered 6, 18, 30 and 42; all
		// other units may never enter 'z' cells.
		if(unit.GetComponent<Unit>()._status != "zona")
		{
			if(_role == 'z')
			{
				return false;
			}
		}
		else if(_role != 'z' && _number != 6 && _number != 18 && _number != 30 && _number != 42)
		{
			return false;
		}
		// Home cells need a homeward unit, and a homeward unit may reach only relative 43 or
		// later.
		if(!unit.GetComponent<Unit>()._homeward)
		{
			if(_role == 'h')
			{
				return false;
			}
		}
		else if(RotateField(this.gameObject) < 43)
		{
			return false;
		}
		return true;
	}

	// Добавление юнита в дом
	public void DetectHome(GameObject unit)
	{
		// Home fills from the far end: with none home the slot is relative 54, with one home it is
		// 53, and so on.
		if((54 - GlobalData.atHome[GlobalData.whoseMoveSide]) == RotateField(this.gameObject))
		{
			unit.GetComponent<Unit>()._status = "home";
			unit.GetComponent<Unit>().ChangeTexture('h');
			GlobalData.playerActiveUnits[GlobalData.whoseMoveSide].Remove(unit);
			GlobalData.atHome[GlobalData.whoseMoveSide] ++;
			// The fourth unit home wins the game for the moving side.
			if(GlobalData.atHome[GlobalData.whoseMoveSide] == 4)
			{
				Actions.PointsOperate(GlobalData.points["win"], GlobalData.whoseMoveSide);
				sound.Play("applause", ' ');
				Actions.EndGame();
			}
		}
	}

	// Промежуточный метод захвата клетки
	public void Occupy(GameObject unit, int cube)
	{
		if(!EnablePlanes(unit))
		{
			return;
		}
		else if(RotateField(this.gameObject) > From(unit) && RotateField(this.gameObject) < From(unit) + cube)
		{
			GlobalData.nextUnit = true;
			if(unit.GetComponent<Unit>()._enablePlane != null)
			{
				if(unit.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status == "enable")
				{
					unit.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status = "disable";
				}
				else
				{
					unit.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status = "occupy";
				}
				unit.GetComponent<Unit>()._enablePlane = null;
			}
		}
		else if(RotateField(this.gameObject) == (From(unit) + cube))
		{
			// Exactly on the target cell: a corner cell cannot be attacked, an own unit there sets
			// nextUnit, and an enemy there makes this cell the attack target.
			if(_corner)
			{
				return;
			}
			else if(unit.GetComponent<Unit>()._side == _unitOn.GetComponent<Unit>()._side)
			{
				GlobalData.nextUnit = true;
			}
			else
			{
				_status = "attack";
				unit.GetComponent<Unit>()._enablePlane = this.gameObject;
			}
		}
	}

	// Проверка клетки после невыполнившегося хода
	public bool JumpDetectPlane(GameObject unit, int dir)
	{
		// Landing check for a jump. An enemy-held cell becomes an attack target with the effect
		// played, an own-held cell returns false, and any other status becomes enable.
		if(_status == "occupy" || _status == "attack")
		{
			if(unit.GetComponent<Unit>()._side != _unitOn.GetComponent<Unit>()._side)
			{
				_status = "attack";
				SetJumpPlane(unit, dir);
				Actions.AttackEffect(true);
				return true;
			}
		}
		else
		{
			_status = "enable";
			SetJumpPlane(unit, dir);
			return true;
		}
		return false;
	}

	// Установка клетки с юнитом после невыполнившегося хода
	public void SetJumpPlane(GameObject unit, int dir)
	{
		unit.GetComponent<Unit>()._enablePlane = this.gameObject;
		// The waypoint is the d cell numbered this cell plus dir, e.g. cell 11 with dir -1 gives
		// d_10.
		unit.GetComponent<Unit>().path = GameObject.Find("d_"+ (_number + dir).ToString());
	}

	// Обработка состояния клетки зоны в зависимости от кубика
	public void ZonaMove(GameObject unit, int cube)
	{
		if(!EnablePlanes(unit))
		{
			return;
		}
		else if(Zona1Move(unit, cube) || Zona2Move(unit, cube) || Zona3Move(unit, cube))
		{
			MoveUnit(unit);
		}
	}

	// Подготовка юнита на перемещение на соответствующую клетку зоны
	void MoveUnit(GameObject unit)
	{
		unit.GetComponent<Unit>()._enablePlane = this.gameObject;
		// Keeps an attack status that Zona3Move may have just set.
		if(_status != "attack")
		{
			_status = "enable";
		}
	}

	// Перемещение только с кубика 1
	bool Zona1Move(GameObject unit, int cube)
	{
		// First zona step: the 'z' cell one number past a unit on cell 4, 16, 28 or 40, reachable
		// only with a 1.
		if(_role != 'z')
		{
			return false;
		}
		else if(_number == 5 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 4
			|| _number == 17 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 16
			|| _number == 29 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 28
			|| _number == 41 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 40)
		{
			if(cube == 1)
			{
				return true;
			}
		}
		return false;
	}

	// Перемещение только с кубика 3
	bool Zona2Move(GameObject unit, int cube)
	{
		// Second step: the next 'z' cell, e.g. 6 from 5, reachable only with a 3.
		if(_role != 'z')
		{
			return false;
		}
		else if(_number == 6 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 5
			|| _number == 18 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 17
			|| _number == 30 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 29
			|| _number == 42 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 41)
		{
			if(cube == 3)
			{
				return true;
			}
		}
		return false;
	}

	// Перемещение только с кубика 6 в клетку первой зоны. В помежуточной клетке проверка на атаку
	bool Zona3Move(GameObject unit, int cube)
	{
		// Leaving the zona: the 'p' cell with the same number as the unit's cell (6, 18, 30 or
		// 42), only with a 6. If a unit stands there, the cell becomes an attack target.
		if(_role != 'p')
		{
			return false;
		}
		else if(_number == 6 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 6
			|| _number == 18 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 18
			|| _number == 30 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 30
			|| _number == 42 && unit.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._number == 42)
		{
			if(cube == 6)
			{
				if(_status == "occupy")
				{
					_status = "attack";
				}
				return true;
			}
		}
		return false;
	}
	// Функция вызывается после нажатия на юнита
	public void PushFromZona()
	{
		// Only an occupied cell triggers an attack on the unit standing on it.
		if(_status == "occupy")
		{
			_unitOn.GetComponent<Unit>().AttackUnit();
		}
	}
}
