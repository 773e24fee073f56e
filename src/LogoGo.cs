/*
 * Each frame the logo moves toward the x position mirrored across zero at twice the distance. On
 * arrival it destroys itself and sets start on the FadeScreen, which then fades to the start
 * scene.
 */
using UnityEngine;
 
public class LogoGo : MonoBehaviour
{
    private float _curSpeed;
    private float _deceleration = 100;
    private float _stopBuffer = 1;
    /// <summary>
    /// Vector3.one marks that there is no target; Update moves the logo only while the target
    /// differs from it.
    /// </summary>
    private Vector3 _targetPos = Vector3.one;
    private float _moveSpeed = 30;

	private void Update()
	{
        if (_targetPos != Vector3.one)
        {
            Fly();
        }
	}

	private void Start()
	{
        // The target x is -2x, so a logo at x = 5 flies to x = -10.
        float x = -(transform.position.x * 2);
        _targetPos = new Vector3(x, transform.position.y, transform.position.z);
		_curSpeed = _moveSpeed;
	}

	private void Fly()
	{
        Vector3 pos = _targetPos - transform.position;
        float distance = _curSpeed * Time.deltaTime;

        if (pos.magnitude <= distance)
        {
            ReachTheGoal();
        }
        else
        {
            if (pos.magnitude < _stopBuffer)
            {
                _curSpeed -= _deceleration * Time.deltaTime;
            }

            transform.Translate(pos.normalized * distance);
        }
	}

    private void ReachTheGoal()
    {
        _targetPos = Vector3.one;
        Destroy(gameObject);

        FadeScreen fadeScreen = FindObjectOfType<FadeScreen>();

        if (fadeScreen != null)
        {
            fadeScreen.start = true;
        }
    }
}
