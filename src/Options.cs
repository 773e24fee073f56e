/*
 * A click flips side, toggles the OptionsPanel and starts a half-turn about Y at 500 degrees per
 * second. Past 90 degrees the sprite swaps to match side, and at 180 degrees the rotation resets
 * to identity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour 
{
    public bool side { get; set; }
    public bool rotate { get; set; }

	private float _speed = 500;

	private void Start()
	{
        side = true;
	}

	private void Update()
	{
        if (rotate)
        {
            Rotate();
        }
	}
	
	public void OnMouseDown()
	{
		rotate = true;
        side = !side;

        OptionsPanel op = FindObjectOfType<OptionsPanel>();
		op.DoShowHide();
	}

    public void Rotate()
    {
        // localEulerAngles.y reads back between 0 and 360, so the turn ends once it reaches 180,
        // which takes about 0.36 s at 500 degrees per second.
        if (transform.localEulerAngles.y < 180)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y + _speed * Time.deltaTime, 0));

            if (transform.localEulerAngles.y > 90)
            {
                ChangeTexture();
            }
        }
        else
        {
            transform.localRotation = Quaternion.identity;
            rotate = false;
        }
    }

    public void ChangeTexture()
    {
        if (side)
        {
            Sprite s = Resources.Load<Sprite>("img/options");
            GetComponent<Image>().sprite = s;
        }
        else
        {
            Sprite s = Resources.Load<Sprite>("img/options_close");
            GetComponent<Image>().sprite = s;
        }
    }
}
