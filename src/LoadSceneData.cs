/*
 * Fills the player panels when the scene loads. Each side held by another player gets the next
 * playerPanel_N panel with its name, side and colour. Unused panels are destroyed, and the local
 * player's panel is moved up to close the gap.
 */
using UnityEngine;

public class LoadSceneData : MonoBehaviour
{
    [SerializeField]
    public GameObject conteinerPanel;
    [SerializeField]
    public GameObject yourPanel;
    private float height;

    private void Awake()
    {
        int j = 0;
        foreach (char i in GlobalData.playersSide.Keys)
        {
            if (GlobalData.playersSide[i] != GlobalData.nick)
            {
                GameObject tmp = GameObject.Find("playerPanel_" + j);
                tmp.GetComponent<MenuPanels>().SetName(GlobalData.playersSide[i]);
                tmp.GetComponent<MenuPanels>().side = i;
                tmp.GetComponent<MenuPanels>().SetColor(GlobalData.panelColor[i]);

                if (height == 0)
                {
                    height = tmp.GetComponent<RectTransform>().rect.height;
                }

                j++;
            }

        }
        HidePanels(j);

        foreach (char i in GlobalData.playersSide.Keys)
        {
            if (GlobalData.playersSide[i] == GlobalData.nick)
            {
                // Shift is panel height plus 2.4 for each destroyed panel: with one opponent j is
                // 1, so the panel moves up by 2 × (height + 2.4).
                yourPanel.transform.localPosition = new Vector2(1, yourPanel.transform.localPosition.y + ((height + 2.4f) * (3 - j)));
                yourPanel.GetComponent<MenuPanels>().SetName(GlobalData.nick);
                yourPanel.GetComponent<MenuPanels>().side = i;
                yourPanel.GetComponent<MenuPanels>().SetColor(GlobalData.panelColor[i]);
            }
        }
    }

    public void HidePanels(int i)
    {
        // Destroys panels from index i up to 2, the last of the three other-player slots.
        for (int j = i; j < 3; j++)
        {
            GameObject tmp = GameObject.Find("playerPanel_" + j);
            Destroy(tmp);
        }
     }   
}
