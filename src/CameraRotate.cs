/*
 * UI buttons named cameraLeft and cameraRight set global rotation flags when pressed, but only
 * once the game has started. Update then orbits the main camera one degree per frame about the
 * pivot's Y axis. The flags clear when the first touch ends or when CameraFly starts a flight.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotate : MonoBehaviour, IPointerDownHandler {

    [SerializeField]
    public GameObject cameraRotate;

    [SerializeField]
    public GameObject cameraMain;

    public void OnPointerDown(PointerEventData eventData) {
        if (!GlobalData.startGame) {
            return;
        }
        // The button is identified by its GameObject name; any other name leaves the flags
        // unchanged.
        if (name == "cameraLeft") {
            GlobalData.left = true;
            GlobalData.right = false;
        } else if (name == "cameraRight") {
            GlobalData.right = true;
            GlobalData.left = false;
        }
    }

    private void Update(){
        if (GlobalData.left) {            
            // Parenting first makes the pivot's turn carry the camera around it; unparenting
            // afterwards frees the camera for CameraFly to move. The step is per frame, not scaled
            // by deltaTime.
            cameraMain.transform.SetParent(cameraRotate.transform);
            cameraRotate.transform.localRotation = Quaternion.Euler(new Vector3(0f, cameraRotate.transform.eulerAngles.y + 1f, 0f));
            cameraMain.transform.parent = null;
        } else if (GlobalData.right) {
            cameraMain.transform.SetParent(cameraRotate.transform);
            cameraRotate.transform.localRotation = Quaternion.Euler(new Vector3(0f, cameraRotate.transform.eulerAngles.y - 1f, 0f));
            cameraMain.transform.parent = null;
        }

        // Only the end of touch 0 stops rotation.
        if (Input.touchCount > 0) {
            if (Input.GetTouch (0).phase == TouchPhase.Ended) {
                GlobalData.left = false;
                GlobalData.right = false;
            }
        }
    }
}
