/*
 * Rolls the two dice and routes the result. Drop runs on a die click or on AI_MOVE. In AI mode it
 * writes GlobalData.cubes and calls AfterDrop at once; in network mode it sends the values and
 * AfterDrop runs on NET_DROP. AfterDrop stops the 3D dice and shows the values on the mover's
 * panel. It then adds a unit, clears the dice or lets the move go on, depending on active units
 * and possible moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropCubes : MonoBehaviour
{
    [SerializeField]
    public Image[] cubeImage;
    private int _first;
    private int _second;
    private static System.Random _random;
    private MySounds sound;

    private void Awake()
    {
        Messenger.AddListener(GameEvent.AI_MOVE, Drop);
        Messenger.AddListener(GameEvent.NET_DROP, AfterDrop);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.AI_MOVE, Drop);
        Messenger.RemoveListener(GameEvent.NET_DROP, AfterDrop);
    }

    private void Start()
    {
        _random = new System.Random();
        sound = FindObjectOfType<MySounds>();

    }

    public void Drop()
    {
        if (GlobalData.finish)
        {
            return;
        }
        // Next's upper bound is exclusive, so each value is 1 to 6.
        _first = _random.Next(1, 7);
        _second = _random.Next(1, 7);
        sound.Play("drop cubes", ' ');
        // After SortCube _first holds the larger value: a roll of 2 and 5 becomes 5 and 2.
        SortCube();

        if (GlobalData.modeGameAI)
        {
            GlobalData.cubes[0] = _first;
            GlobalData.cubes[1] = _second;

            AfterDrop();
        }
        else
        {
            Actions.SendNetMessage("cubes", _first.ToString(), _second.ToString());
        }
    }

    private void SortCube()
    {
        int t = 0;
        if (_first < _second)
        {
            t = _second;
            _second = _first;
            _first = t;
        }
    }

    public void AfterDrop()
    {
        Actions.IsOnceAgain();
        Droped();
        DrawCubesImages();
        SkipAddMove(GlobalData.cubes);
    }

    public void DrawCubesImages()
    {
        GameObject conteinerPanel = GameObject.Find("conteinerPanel");

        for (int i = 0; i < conteinerPanel.transform.childCount; i++)
        {
            Transform child = conteinerPanel.transform.GetChild(i);
            // Takes the first child panel whose side matches whoseMoveSide; children without
            // MenuPanels are skipped.
            if (child.GetComponent<MenuPanels>() && (child.GetComponent<MenuPanels>().side == GlobalData.whoseMoveSide))
            {
                child.GetComponent<MenuPanels>().SetCubeImagePosition();
                break;
            }
        }
    }

    /// <summary>
    /// The first DestroyCubeImage call empties slot 0, so the second, made on the slot 1 image,
    /// finds slot 0 null and empties slot 1.
    /// </summary>
    public void CheckDoubleCubeImage()
    {
        if (GlobalData.cubeImageToDel[0] != null)
        {
            for (int i = 0; i < 2; i++)
            {
                GlobalData.cubeImageToDel[i].GetComponent<CubeImage>().DestroyCubeImage();
            }
        }
    }

    public void SkipAddMove(int[] cubes)
    {
        // With no active units only a six adds one; since Drop sorts before storing or sending, a
        // six on either die lands in cubes[0].
        if (GlobalData.playerActiveUnits[GlobalData.whoseMoveSide].Count == 0)
        {
            if (cubes[0] == 6)
            {
                GameObject newUnit = Actions.FindUnitToAdd();
                GlobalData.unitChoised = newUnit;
                newUnit.GetComponent<Unit>().AddNewUnit();
            }
            else if (GlobalData.onceAgain != 0)
            {
                Actions.CubesDeleteNumber(true);
            }
            else
            {
                Actions.CubesDeleteNumber(true);
            }
        }
        else if (!Actions.PossibleMoves(false))
        {
            if (GlobalData.onceAgain != 0)
            {
                Actions.CubesDeleteNumber(true);
            }
            else
            {
                sound.Play("beep", ' ');
                Actions.CubesDeleteNumber(true);
            }
        }
        else
        {
            Actions.GoAI();
        }
    }

    // Останавливаем вращение кубиков
    public void Droped()
    {
        // Only the client whose nick equals the current mover's name stops and shows its 3D dice.
        if (GlobalData.nick == GlobalData.whoseMoveName)
        {
            Cubes[] cubes = GameObject.FindObjectsOfType<Cubes>();
            foreach (Cubes cube in cubes)
            {
                cube.Stop();
            }
        }
    }
}
