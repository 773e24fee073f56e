/*
 * Spins a marker about world Y at 50 degrees per second and its wheel about Z at 500 degrees per
 * second, with the wheel's local Y fixed at 180.
 */
using UnityEngine;

public class EndPointRotate : MonoBehaviour {
    
    [SerializeField]
    public GameObject wheel;
    
    private float _speedPoint = 50f;
    private float _speedWheel = 500f;
    
    void Update(){
        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y + _speedPoint * Time.deltaTime, 0f));
        wheel.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, wheel.transform.eulerAngles.z + _speedWheel * Time.deltaTime));
    }
}
