/*
 * A click flips side, toggles the RulesPanel and spins rulesImage half a turn about Y at 500
 * degrees per second, swapping its sprite past 90 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rules : MonoBehaviour 
{
    [SerializeField]
    public Image rulesImage = null;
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

        RulesPanel rp = FindObjectOfType<RulesPanel>();
        rp.DoShowHide();
	}

    public void Rotate()
    {
        if (rulesImage.transform.localEulerAngles.y < 180)
        {
            rulesImage.transform.localRotation = Quaternion.Euler(new Vector3(0, rulesImage.transform.localEulerAngles.y + _speed * Time.deltaTime, 0));

            // Past 90 degrees ChangeTexture runs every frame, reloading the same sprite until the
            // turn ends at 180.
            if (rulesImage.transform.localEulerAngles.y > 90)
            {
                ChangeTexture();
            }
        }
        else
        {
            rulesImage.transform.localRotation = Quaternion.identity;
            rotate = false;
        }
    }

    public void ChangeTexture()
    {
        // side starts true and is flipped before the turn, so the first click shows closeRules.
        if (side)
        {
            Sprite s = Resources.Load<Sprite>("img/rules");
            rulesImage.sprite = s;
        }
        else
        {
            Sprite s = Resources.Load<Sprite>("img/closeRules");
            rulesImage.sprite = s;
        }
    }
}
