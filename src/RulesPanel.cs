using UnityEngine;
using UnityEngine.UI;

public class RulesPanel : MonoBehaviour 
{
    Vector2 swipeDelta;

	private bool show = false, run = false;
    private float _speed = 1500;

	
    private void Awake()
    {
        Messenger.AddListener("BEGAN", HideOnLoad);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("BEGAN", HideOnLoad);
    }

    public void HideOnLoad()
    {
        if (show)
        {
            Destroy(gameObject);
        }
    }

	private void Update()
	{
		if (run)
		{
			if (show)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}
        else
        {
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX
                if (Input.GetAxis("Mouse ScrollWheel") < 0f && run == false)
				{
                    Hide();
				}
                else if (Input.GetAxis("Mouse ScrollWheel") > 0f && run == false)
                {
                    Show();
                }
        #endif

        #if UNITY_IOS || UNITY_ANDROID || UNITY_TIZEN || UNITY_SAMSUNG_TV || UNITY_TVOS || UNITY_WP8 || UNITY_WP10
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    swipeDelta = Input.GetTouch(0).deltaPosition;
                    Swipe();
                }
        #endif
        }
	}

	public void DoShowHide()
	{
		show = !show;
		run = true;
	}

    public void Swipe()
    {
        float x = swipeDelta.x;
        float y = swipeDelta.y;

        if (Mathf.Abs(x) <= Mathf.Abs(y))
        {
            if (y < 0)
                SwipeUp();
            else
                SwipeDown();
        }
    }

    public void Show()
    {
        if (transform.localPosition.y < GlobalData.canvasHeight / 2)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + _speed * Time.deltaTime);
        }
        else
        {
            transform.localPosition = new Vector2(transform.localPosition.x, GlobalData.canvasHeight / 2);
            run = false;
        }
    }

    public void Hide()
    {
        if (transform.localPosition.y > -GlobalData.canvasHeight / 2)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - _speed * 3 * Time.deltaTime);
        }
        else
        {
            transform.localPosition = new Vector2(transform.localPosition.x, -GlobalData.canvasHeight / 2);
            run = false;
        }
    }

	public void SwipeDown()
	{
        if (GetComponent<RectTransform>().offsetMin.y < 0 && show)
		{
            transform.position = new Vector2(transform.position.x, transform.position.y + swipeDelta.y * 8);
		}
	}

    public void SwipeUp()
    {
        if (transform.localPosition.y > GlobalData.canvasHeight / 2 && show)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y + swipeDelta.y * 8);
        }
    }
}
