/*
 * Animates one 3D die. It spins and grows when created, and forwards its first click to
 * DropCubes.Drop. On Stop it snaps to its face from GlobalData.cubes, waits, then shrinks and
 * destroys itself. The die index comes from its local x position, and Update runs the spin and the
 * grow or shrink step chosen by _rotate and the _scale letter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cubes : MonoBehaviour
{
    private int id;
    public float waitTime = 1.5f;
    private bool _rotate;
    private bool _drop;
    /// <summary>
    /// State letter read by Update: '+' grows, '-' shrinks, 's' leaves the scale alone.
    /// </summary>
    private char _scale = 's';
    private float _speed = 400f;
    private float _speedScale = 100f;

    /// <summary>
    /// Fixed Euler angles, one per face value 1 to 6, applied by SetTexture.
    /// </summary>
    private Vector3 One = new Vector3(-90f, -180f, 0f);
    private Vector3 Two = new Vector3(-90f, 270f, 0f);
    private Vector3 Three = new Vector3(-90f, 0f, 0f);
    private Vector3 Four = new Vector3(0f, -180f, 0f);
    private Vector3 Five = new Vector3(0f, 0f, 0f);
    private Vector3 Six = new Vector3(-90f, 90f, 0f);

    private void Start()
    {
        // CubesManager places dice at x = -0.25 and x = 0.07, so the left die reads
        // GlobalData.cubes[0] and the right one cubes[1].
        if (transform.localPosition.x < 0)
        {
            id = 0;
        }
        else
        {
            id = 1;
        }

        _rotate = true;
        _scale = '+';
    }

    private void Update()
    {
        if (_rotate)
        {
            RotateCube(Vector3.one);
        }

        if (_scale == '+')
        {
            ScalePlus();
        }
        else if (_scale == '-')
        {
            ScaleMinus();
        }
    }

    /// <summary>
    /// _drop is per die, so each die forwards only its own first click.
    /// </summary>
    public void OnMouseDown()
    {
        if (!_drop)
        {
            _drop = true;
            DropCubes drop = FindObjectOfType<DropCubes>();
            drop.Drop();

        }
    }

    /*
        Вращаем кубик как в случайному направлении(pos = вектор(1, 1, 1)),
        так и до необходимой стороны
    */
    public void RotateCube(Vector3 pos)
    {
        // Vector3.one means free spin at _speed degrees per second about local y; any other vector
        // is set as the absolute local rotation.
        if (pos != Vector3.one)
        {
            transform.localRotation = Quaternion.Euler(pos);
        }
        else
        {
            transform.Rotate(0, _speed * Time.deltaTime, 0, Space.Self);
        }
    }

    public void ScalePlus()
    {
        // Adds _speedScale * deltaTime to each axis, about 1.67 per frame at 60 fps, until x
        // passes 10, then snaps to exactly 10 and stops scaling.
        if (transform.localScale.x <= 10)
        {
            transform.localScale = new Vector3(
                transform.localScale.x + _speedScale * Time.deltaTime,
                transform.localScale.y + _speedScale * Time.deltaTime,
                transform.localScale.z + _speedScale * Time.deltaTime);
        }
        else
        {
            transform.localScale = new Vector3(10, 10, 10);
            _scale = 's';
        }
    }

    public void ScaleMinus()
    {
        // Shrinks at the same rate until x drops below 1, then destroys the die.
        if (transform.localScale.x >= 1)
        {
            transform.localScale = new Vector3(
                transform.localScale.x - _speedScale * Time.deltaTime,
                transform.localScale.y - _speedScale * Time.deltaTime,
                transform.localScale.z - _speedScale * Time.deltaTime);
        }
        else
        {
            _scale = 's';
            Hide();
        }
    }

    // Удаляем кубик
    public void Hide()
    {
        Destroy(gameObject);
    }

    // Устанавливаем сторону
    public void SetTexture(int i)
    {
        // Values outside 1 to 6 leave the rotation as it is.
        switch (i)
        {
            case 1: RotateCube(One);
                break;

            case 2: RotateCube(Two);
                break;

            case 3: RotateCube(Three);
                break;

            case 4: RotateCube(Four);
                break;

            case 5: RotateCube(Five);
                break;

            case 6: RotateCube(Six);
                break;

            default:
                break;
        }
    }

    // Прекращаем вращение
    public void Stop()
    {
        _rotate = false;

        // GlobalData.cubes must already hold this roll, as it does when AfterDrop reaches here
        // through Droped.
        SetTexture(GlobalData.cubes[id]);

        StartCoroutine(WaitHide());
    }

    // Ждем остановки кубика
    private IEnumerator WaitHide()
    {
        // waitTime, 1.5 s by default, keeps the face visible before shrinking starts.
        yield return new WaitForSeconds(waitTime);

        _scale = '-';
    }
}
