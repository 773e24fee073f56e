/*
 * Places the five child nodes of a cone path along local X and shortens or lengthens the path by a
 * fixed step. id is the number after the first underscore in the object's name, and ConusManager
 * matches it against the moving side's centre plane. ConusManager sets _direction.
 */
using UnityEngine;

public class ConusPath : MonoBehaviour {

    public int id;

    private float _way;
    private float _step;
    private float _base;
    private float _percent;

    public int _direction { get; set; }

    void Start () {
        // The name must contain an underscore followed by an integer, or the index or parse
        // throws.
        id = int.Parse(name.Split('_')[1]);
        _base = 0.712f;
        _way = 0.95f;
        _step = 0.25f;
        _percent = 0.7f;    
    }

    public void SetNodePos () {
        float xPos = 0f;

        // Node 0 sits at _base, node 2 halfway along, nodes 1 and 3 at 70% of half the way on
        // either side, and node 4 at the end. With way 0.95 the X values are 0.712, 0.5695, 0.237,
        // -0.0955 and -0.238.
        for (int i = 0; i < 5; i ++) {
            switch (i) {
                case 0:
                    NodePos(i, _base);
                    break;
                case 1:
                    xPos = _base - _way/2f + (_way/2f)*_percent;
                    NodePos(i, xPos);
                    break;
                case 2:
                    xPos = _base - _way/2f;
                    NodePos(i, xPos);
                    break;
                case 3:
                    xPos = _base - _way/2f - (_way/2f)*_percent;
                    NodePos(i, xPos);
                    break;
                case 4:
                    xPos = _base - _way;
                    NodePos(i, xPos);
                    break;
            }
        }
    }

    public void NewNodeWay() {
        // Direction 1 shortens the way by 0.25 and -1 lengthens it.
        _way -= _direction*_step;
        SetNodePos();
    }

    public void ResetWay () {
        _way = 0.95f;
        SetNodePos();
    }

    /// <summary>
    /// Only X changes; the node keeps its Y and Z. The parameter hides the id field.
    /// </summary>
    public void NodePos (int id, float xPos) {
        Transform node = transform.GetChild(id);
        node.localPosition = new Vector3(xPos, node.localPosition.y, node.localPosition.z);
    }
}
