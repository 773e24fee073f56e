/*
 * Fades a seat image in or out to follow the toggle named after the player in that image's side.
 * If no such toggle exists, the image stays fully visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotImage : MonoBehaviour
{
    [SerializeField]
    public Image image = null;
    public bool _status { get; set; }
    public char _side { get; set; }

    private Color color;

    private void Start()
	{
        // The side letter is the text after the first underscore in the image name; e.g. a name
        // ending in _s gives 's'. ToChar throws unless that text is a single character.
        _side = System.Convert.ToChar(image.name.Split('_')[1]);
        _status = true;
        color = image.color;
    }
	
	public void ControlImage()
	{
        GameObject someToggle = GameObject.Find("Toggle_" + GlobalData.playersSide[_side]);

        if (someToggle != null)
        {
            // _status keeps the colour from being reassigned when it already matches the toggle.
            if (someToggle.GetComponent<Toggle>().isOn && !_status)
            {
                color.a = 1f;
                image.color = color;
                _status = true;
            }
            else if (!someToggle.GetComponent<Toggle>().isOn && _status)
            {
                color.a = 0;
                image.color = color;
                _status = false;
            }
        }
        else
        {
            color.a = 1f;
            image.color = color;
            _status = true;
        }
	}

    public void SetAlpha(bool on)
    {
        if (on)
        {
            color.a = 1f;
            _status = true;
        }
        else
        {
            color.a = 0;
            _status = false;
        }

        image.color = color;
    }
}
