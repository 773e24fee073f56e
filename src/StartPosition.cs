/*
 * Stores the canvas size in GlobalData and pushes the net and AI buttons outward symmetrically by
 * half of any width beyond 878.33. It places the rules panel at world y equal to minus half the
 * canvas height.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds;

public class StartPosition : MonoBehaviour 
{
	[SerializeField]
    public GameObject net = null;
	[SerializeField]
	public GameObject ai = null;
	[SerializeField]
	public GameObject rules = null;

    private float baseWidth = 878.33f; 
    private float basePosX = 780f;

    private void Start()
	{
        GlobalData.canvasWidth = GetComponent<RectTransform>().rect.width;
        GlobalData.canvasHeight = GetComponent<RectTransform>().rect.height;

        // For example, a canvas 1078.33 wide adds 100, putting net at x = 880 and ai at x = -880.
        net.transform.localPosition = new Vector2(basePosX + (GlobalData.canvasWidth - baseWidth) / 2, net.transform.localPosition.y);
        ai.transform.localPosition = new Vector2(-basePosX - (GlobalData.canvasWidth - baseWidth) / 2, ai.transform.localPosition.y);
        rules.transform.position = new Vector2 (rules.transform.position.x, -GlobalData.canvasHeight/2);
	}
}
