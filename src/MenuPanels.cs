/*
 * One player's side panel: name, score text, colour and side letter, plus placing the rolled dice
 * images and unit indicators on its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanels : MonoBehaviour
{
    [SerializeField]
    public Image panel;
    public Text holderName;
    public Text points;

    public char side { get; set; }

    public void SetName(string name)
    {
        holderName.text = name;
    }

    public void SetPoints(int pointsAdd)
    {
        points.text = pointsAdd.ToString();
    }

    public void SetColor(Color newColor)
    {
        panel.color = newColor;
    }

    // Выводим выпавшие кубики
    public void SetCubeImagePosition()
    {
        int number = 1;


        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            // number advances only on a match, so cubeEmpty2 is found only if it comes after
            // cubeEmpty1 in child order; each match gets cubes[number-1] as its face.
            if (child.name == "cubeEmpty" + number)
            {
                GlobalData.cubeImageToDel[number - 1] = child;
                child.GetComponent<CubeImage>().ChangeTexture(GlobalData.cubes[number - 1]);

                number++;
            }
        }

    }

    public void SetUnitImageIndicator(GameObject unit)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // Every child with a UnitImage gets the unit, not only the first.
            if (child.GetComponent<UnitImage>())
            {
                child.GetComponent<UnitImage>().SetPlayerUnitIndicator(unit);
            }
        }
    }

}
