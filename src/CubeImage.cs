/*
 * Drives one dice image on a player panel. It swaps the sprite to a numbered face and changes its
 * transparency. After a GlobalData.waitTime delay it either clears itself and calls
 * Actions.OnceAgainOrEndMove, or calls Actions.GoAI. Clearing resets the sprite to face 0 and
 * empties a slot of GlobalData.cubeImageToDel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CubeImage : MonoBehaviour {
    
    public void DelayDestroyImage()
    {
        StartCoroutine(DeleteCubesImages());
    }


    public void PauseBetweenMoves()
    {
        StartCoroutine(Pause());
    }

    private IEnumerator Pause()
    {
        yield return new WaitForSeconds(GlobalData.waitTime);
        Actions.GoAI();
    }

    private IEnumerator DeleteCubesImages()
    {
        // Ждем выполнения анимации
        yield return new WaitForSeconds(GlobalData.waitTime);
        DestroyCubeImage();
        Actions.OnceAgainOrEndMove();
    }

    public void FadeOutCubesImage()
    {
        Color newColor = GetComponent<Image>().color;
        newColor.a = 0.3f;
        GetComponent<Image>().color = newColor;      
    }
    /*
        Делаем картинку полностью видимой, после того как
        убрали подсвет
    */
    public void FadeInCubesImage()
    {
        Color newColor = GetComponent<Image>().color;
        newColor.a = 1f;
        GetComponent<Image>().color = newColor;
    }

    /*
        Меняем текстуру картинки 
    */
    public void ChangeTexture(int number)
    {
        // Builds a Resources path such as img/cubes_4 for number 4; face 0 is the one set after a
        // die is cleared.
        Sprite newSprite = Resources.Load<Sprite>("img/" + "cubes_" + number.ToString());
        this.GetComponent<Image>().sprite = newSprite;
    }

    /* 
        Удаляем картинку с панели
     */
    public void DestroyCubeImage()
    {
        FadeInCubesImage();
        ChangeTexture(0);
        // Empties slot 0 if it is set, otherwise slot 1, whichever image this is; calling it on
        // both images in turn therefore clears both slots.
        if(GlobalData.cubeImageToDel[0] != null)
        {
            GlobalData.cubeImageToDel[0] = null;
        }
        else
        {
            GlobalData.cubeImageToDel[1] = null;
        }        
    }
}
