/*
 * Turns the seat ring by a quarter turn. RotateImage first shifts seat names and inactive side
 * letters by one place. Update then lowers the container's z by 10 degrees per frame,
 * counter-rotates each child so it stays upright, and refreshes each RotImage's visibility until
 * 90 degrees have passed.
 */
using UnityEngine;

public class StartRotateImage : MonoBehaviour 
{
    [SerializeField]
    public GameObject rot_cont = null;

    private bool _start;
    private float _angle;

    public void RotateImage()
    {

        _angle = rot_cont.transform.eulerAngles.z;

        // Near zero the angle is taken as 360, so the stop test against angle minus 90 (270) still
        // works after z wraps from 0 to 350.
        if (_angle < 1f)
        {
            _angle = 360;
        }
		
        ChangeSideDictionary();
        _start = true;
    }
	
	private void Update()
	{
        if (_start)
        {
            rot_cont.transform.localRotation = Quaternion.Euler(new Vector3(0,0, rot_cont.transform.eulerAngles.z - 10));

            for (int i = 0; i < rot_cont.transform.childCount; i++)
            {
                Transform other = rot_cont.transform.GetChild(i);

                other.localRotation = Quaternion.Euler(new Vector3(0, 0, -rot_cont.transform.eulerAngles.z));
                other.GetComponent<RotImage>().ControlImage();
            }

            // Starting from 360, z goes 350, 340 and so on to 270; then 269 < 270 ends the turn
            // after nine frames.
            if (rot_cont.transform.eulerAngles.z - 1f < (_angle - 90))
            {
                _start = false;
            }
        }
	}

    private void ChangeSideDictionary()
    {
        // Names move w to s, n to w, e to n and s to e. The inactive letters below get the same
        // mapping so they keep following their players.
        string temp = GlobalData.playersSide['s'];
        GlobalData.playersSide['s'] = GlobalData.playersSide['w'];
        GlobalData.playersSide['w'] = GlobalData.playersSide['n'];
        GlobalData.playersSide['n'] = GlobalData.playersSide['e'];
        GlobalData.playersSide['e'] = temp;

        if (AddRemoveOpponent.inactivePlayers.Count != 0)
        {
            for (int i = 0; i < AddRemoveOpponent.inactivePlayers.Count; ++i)
            {
                if (AddRemoveOpponent.inactivePlayers[i] == 's')
                {
                    AddRemoveOpponent.inactivePlayers[i] = 'e';
                }
                else if (AddRemoveOpponent.inactivePlayers[i] == 'w')
                {
                    AddRemoveOpponent.inactivePlayers[i] = 's';
                }
                else if (AddRemoveOpponent.inactivePlayers[i] == 'n')
                {
                    AddRemoveOpponent.inactivePlayers[i] = 'w';
                }
                else
                {
                    AddRemoveOpponent.inactivePlayers[i] = 'n';
                }
            }
        }
    }
}
