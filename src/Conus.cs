/*
 * Moves one cone along the five child nodes of its assigned ConusPath: Close runs nodes 0 to 4 and
 * Open runs 4 to 0. When the cone reaches the last node it snaps there, sets GlobalData.conusGo so
 * ConusManager sends the next cone, and plays the cone sound.
 */
using UnityEngine;

public class Conus : MonoBehaviour {
    private Vector3 _targetPos = Vector3.one;
    private int _count;
    private float _moveSpeed;
    private float _curSpeed;
    private int _direction;
    private MySounds sound;

    public ConusPath path { get; set; }

    void Start () {
        _moveSpeed = 15f;
        sound = FindObjectOfType<MySounds>();
    }

    void Update () {
        // Vector3.one means no target, so a real node lying exactly at (1,1,1) would leave the
        // cone idle.
        if (_targetPos != Vector3.one ) {
			Move ();
		}
    }

    public void Close () {
        _direction = 1;
        _count = 0;
        _targetPos = GetNextPathNode ();
        _curSpeed = _moveSpeed;
    }

    public void Open () {
        _direction = -1;
        _count = 4;
        _targetPos = GetNextPathNode ();
        _curSpeed = _moveSpeed;
    }

    public void Move () {
        Vector3 _vector = _targetPos - transform.position;
        float moveDistance = _curSpeed * Time.deltaTime;
        if (_vector.magnitude <= moveDistance) {
            // Stops at node 4 going forward or node 0 going back; otherwise steps the index by
            // _direction, e.g. Open visits 4, 3, 2, 1, 0.
            if (_direction == 1 && _count == 4 || _direction == -1 && _count == 0) {
                transform.position = _targetPos;
                _targetPos = Vector3.one;
                GlobalData.conusGo = true; 
                sound.Play("conus", ' ');                
            } else {
                _count += _direction;
                _targetPos = GetNextPathNode ();  
            }
        } else {
            transform.Translate(_vector.normalized * moveDistance, Space.World);
        }
    }

    /// <summary>
    /// Node positions are read at each step, so a SetNodePos call made during a move applies from
    /// the next node. path must be set before Close or Open.
    /// </summary>
    public Vector3 GetNextPathNode () {
        return path.transform.GetChild(_count).position;
	}
    
}
