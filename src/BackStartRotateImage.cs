/*
 * Turns the seating wheel a quarter turn so that every player moves one side along. RotateImage
 * first shifts the side-to-player map and the inactive-side list, then Update animates the wheel
 * 10 degrees per frame while turning each child image back so it stays upright, and stops after
 * about 90 degrees.
 */
using UnityEngine;

public class BackStartRotateImage : MonoBehaviour {
    [SerializeField]
    public GameObject rot_cont;
    private bool _start;
    private float _angle;

    public void RotateImage() {
        _angle = rot_cont.transform.eulerAngles.z;
        // An angle above 350 is taken as a full turn, so it counts as 0 when the stop point is
        // set.
        if (_angle > 350) {
            _angle = 0;
        }
        ChangeSideDictionary();
        _start = true;
    }

    private void Update() {
        if (_start) {
          // The step is a fixed 10 degrees per frame, so a quarter turn takes about nine frames.
          rot_cont.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rot_cont.transform.eulerAngles.z + 10f));
          for (int i = 0; i < rot_cont.transform.childCount; i++) {
              Transform child = rot_cont.transform.GetChild(i);
              child.localRotation = Quaternion.Euler(new Vector3(0, 0, -rot_cont.transform.eulerAngles.z));
              // Each child refreshes its image after its counter-rotation.
              child.GetComponent<RotImage>().ControlImage();
          }
          // The turn stops once the angle passes the start plus about 89 degrees. For example,
          // from 0 it stops at 90, since 91 > 90. From 270 the angle wraps to 0 at 360, which the
          // second test catches.
          if ((rot_cont.transform.eulerAngles.z + 1) > _angle+90 || rot_cont.transform.eulerAngles.z < 1) {
              _start = false;
          }
        }
    }

    private void ChangeSideDictionary() {
        // The map is shifted one seat: the player on s goes to w, w to n, n to e, and e to s.
        string wS = GlobalData.playersSide['s'];
        GlobalData.playersSide['s'] = GlobalData.playersSide['e'];
        GlobalData.playersSide['e'] = GlobalData.playersSide['n'];
        GlobalData.playersSide['n'] = GlobalData.playersSide['w'];
        GlobalData.playersSide['w'] = wS;
        if (AddRemoveOpponent.inactivePlayers.Count != 0) {
            for (int i = 0; i < AddRemoveOpponent.inactivePlayers.Count; i++) {
                // Inactive side keys shift the same way, so a dimmed player stays dimmed after the
                // turn. Any key other than s, w or n is treated as e and becomes s.
                if (AddRemoveOpponent.inactivePlayers[i] == 's') AddRemoveOpponent.inactivePlayers[i] = 'w';
                else if (AddRemoveOpponent.inactivePlayers[i] == 'w') AddRemoveOpponent.inactivePlayers[i] = 'n';
                else if (AddRemoveOpponent.inactivePlayers[i] == 'n') AddRemoveOpponent.inactivePlayers[i] = 'e';
                else AddRemoveOpponent.inactivePlayers[i] = 's';
            }
        }
    }
}
