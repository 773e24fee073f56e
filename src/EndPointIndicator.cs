/*
 * Shows a marker over the plane the selected unit can move to, driven by Messenger events, and
 * hides it when a move finishes or the unit is wrong. On selection it picks a material from the
 * target plane's status, copies that plane's x and z while keeping its own height, faces opposite
 * the plane's yaw, and opens or closes the cone through Actions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndPointIndicator : MonoBehaviour {

    private void Awake()
    {
        // Registration here is paired with removal in OnDestroy so the Messenger does not keep
        // calling into a destroyed object.
        Messenger.AddListener("UNIT_SELECTED" , ShowPointToMove);
        Messenger.AddListener("MOVE_DONE" , Hide);
        Messenger.AddListener("WRONG_UNIT" , Hide);   
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("UNIT_SELECTED" , ShowPointToMove);
        Messenger.RemoveListener("MOVE_DONE" , Hide);
        Messenger.RemoveListener("WRONG_UNIT" , Hide);  
    }

    // Use this for initialization
    void Start()
    {
        Hide();
    }

    public void ShowPointToMove()
    {
        Show();
        PlanePos();
        PlaneRot();

        // The cone opens only when the unit stands on a 'p' plane and targets an 'h' plane, and
        // closes otherwise. The conusOpen checks keep it from opening or closing twice.
        if ( GlobalData.unitChoised.GetComponent<Unit>()._onPlane.GetComponent<Plane>()._role == 'p'
            && GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._role == 'h')
        {
            if (GlobalData.conusOpen == false)
            {
                Actions.ConusOpen();
            }
        }
        else
        {
            if (GlobalData.conusOpen == true)
            {
                Actions.ConusClose();
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Any status other than "enable" selects the planeAttack material.
        if (GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.GetComponent<Plane>()._status == "enable")
        {
            ChangeTexture("planeGo");
        }
        else
        {
            ChangeTexture("planeAttack");
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void ChangeTexture( string mat )
    {
        if (this.GetComponent<Renderer>().material.name != mat)
        {
            this.GetComponent<Renderer>().material = Resources.Load("Materials/" + mat) as Material;
        }
    }

    public void PlanePos()
    {
        this.transform.position = new Vector3(GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position.x, this.transform.position.y, GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.position.z);
    }

    public void PlaneRot()
    {
        // Rounding to whole degrees absorbs float noise. For a plane yaw of 90 the target is 270.
        // Setting 90 - 180 = -90 reads back as 270, so later calls skip the assignment.
        if( Math.Round(this.transform.eulerAngles.y) != Math.Round(GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.eulerAngles.y + 180))
        {
            this.transform.rotation = Quaternion.Euler(new Vector3( this.transform.eulerAngles.x, GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.transform.eulerAngles.y - 180, this.transform.eulerAngles.z ));
        }         
    }
}
