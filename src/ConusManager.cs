/*
 * Sequences cones one at a time. DoOpen and DoClose pick the path of the moving side's centre
 * plane, set its direction and starting step, and raise GlobalData.conusGo. Each Update that sees
 * the flag sends the next cone, and each cone raises the flag again on arrival. Opening counts
 * steps up from 0 and closing counts down from 2, so three cones move per action.
 * GlobalData.conusOpen stops a repeated open or close from restarting the sequence.
 */
using UnityEngine;

//управляет коусами и путями для них. закрывает и открывает
public class ConusManager : MonoBehaviour {
    
    private int _step;
    private ConusPath _path;
    private Transform _conus;
    private int _number;
    
    void Update () {
        if (GlobalData.conusGo) {
            // Cleared before handling, so one arrival sends at most one cone.
            GlobalData.conusGo = false;

            // Ends after three cones: when opening, steps 0, 1 and 2 are sent, and the fourth flag
            // finds step 3 and returns.
            if (_path._direction == 1 && _step == 3 || _path._direction == -1 && _step == -1) {
                return;
            }

            _conus = GetNextConus(_number);

            // Resizes the path before every cone except the first. From a way of 0.95, opening
            // uses 0.95, 0.70 and 0.45, and closing moves back up through 0.45, 0.70 and 0.95.
            if (_path._direction == 1 && _step != 0 || _path._direction == -1 && _step != 2) {
                _path.NewNodeWay();
            }

            if (_path._direction == 1) {
                // The opening sequence calls Conus.Open, which runs nodes 4 to 0; closing calls
                // Conus.Close, which runs 0 to 4.
                _conus.GetComponent<Conus>().path = _path;
                _conus.GetComponent<Conus>().Open();
                _step ++;
            } else {
                _conus.GetComponent<Conus>().path = _path;
                _conus.GetComponent<Conus>().Close();
                _step --;
            }
        }
    }

    public void DoOpen (int number) {
        if (!GlobalData.conusOpen) {
            GlobalData.conusOpen = true;
            _path = FindConusPath();
            
            _step = 0;
            _path._direction = 1;
            _number = number;
            GlobalData.conusGo = true;
        }
    }

    public void DoClose (int number) {
       if (GlobalData.conusOpen) {
            GlobalData.conusOpen = false;
            _path = FindConusPath();
            
            _step = 2;  
            _path._direction = -1;
            _number = number;
            GlobalData.conusGo = true;
        } 
    }

    /// <summary>
    /// Returns the first path whose id matches, or null if none does.
    /// </summary>
    public ConusPath FindConusPath () {
        ConusPath _path = null;
        ConusPath[] paths = FindObjectsOfType<ConusPath>();
        foreach (ConusPath path in paths) {
            if (path.id == GlobalData.centrPlane[GlobalData.whoseMoveSide]) {
                _path = path;
                break;
            }
        }
        return _path;
    }

    public Transform GetNextConus (int number) {
        GameObject conus = GameObject.Find("contConus_" + number);
        // The child index equals the current step, so cone k of the container goes with step k.
        return conus.transform.GetChild(_step);
    }
}
