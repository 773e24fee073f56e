/*
 * A click flips GlobalData.volume, sets every looping AudioManager source to full or zero volume,
 * and spins the button half a turn at 10 degrees per frame, swapping its icon past 90 degrees. On
 * Start, a muted state shows the off icon at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwitchVolume : MonoBehaviour 
{
	[SerializeField]
	public AudioClip bg = null;

	public bool rotate { get; set; }

	private void Start()
	{	
		if (!GlobalData.volume)
		{
			ChangeTexture();
		}
	}

	public void OnMouseDown ()
	{
		GlobalData.volume = !GlobalData.volume;
		LoopVolume();
		rotate = true;
	}

	private void Update()
	{
        if (rotate)
        {
            Rotate();
        }
	}

	public void Rotate()
	{
        // The turn reaches 180 after 18 frames; localEulerAngles stays within 0 to 360, so this
        // test ends it.
        if (transform.localEulerAngles.y < 180)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y+10, 0));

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
        if (GlobalData.volume)
        {
            Sprite s = Resources.Load<Sprite>("img/volumeOn");
            GetComponent<Image>().sprite = s;
        }
        else
        {
            Sprite s = Resources.Load<Sprite>("img/volumeOff");
            GetComponent<Image>().sprite = s;
        }
    }
	
	public void LoopVolume()
	{
		bool loop = false;

		AudioManager[] managers = FindObjectsOfType<AudioManager>();
		foreach (AudioManager am in managers)
		{
			if (am.GetComponent<AudioSource>().loop)
			{
				if (GlobalData.volume)
				{
					am.GetComponent<AudioSource>().volume = 1;
				}
				else
				{
					am.GetComponent<AudioSource>().volume = 0;
				}
				loop = true;
			}
		}

        Scene currentScene = SceneManager.GetActiveScene();

        // If no looping source exists in the dr scene, AddBackVolume starts background music,
        // whether the click muted or unmuted.
        if (!loop && currentScene.name == "dr")
		{
			AddBackVolume();
		}
    }

	public void AddBackVolume ()
	{
		bool loop = false;

		AudioManager[] managers = FindObjectsOfType<AudioManager>();
		for (int i = 0; i < managers.Length; i++)
		{
			// Any manager already holding the bg clip counts as playing, so MySounds.Play is
			// called only when none does, and a second bg track is not started.
			if (managers[i].GetComponent<AudioSource>().clip == bg)
			{
				loop = true;
			}
		}

		if (!loop)
		{
			FindObjectOfType<MySounds>().Play("bg", ' ');
		}
	}
}
