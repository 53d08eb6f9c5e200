/*
 * Spins the object about its z axis at 360 degrees per second from WakeUp until Standby.
 */
using UnityEngine;

public class EnemyTripletMotor : MonoBehaviour
{
    private Transform itsTransform;
    private Vector3 itsRotateSpeed = new Vector3(0, 0, 360);
    private bool itsActiveFlag;

    // function

    void Awake()
    {
        //  initialize itsTransform
        itsTransform = transform;
    }

    void Update()
    {
        if (itsActiveFlag)
        {
            itsTransform.Rotate(itsRotateSpeed * Time.deltaTime);
        }
    }

    //  message from TripletController

    private void WakeUp()
    {
        // The spin sign is opposite to the sign of x at wake-up; Mathf.Sign gives 1 at x 0, so
        // that case spins at -360.
        itsRotateSpeed.z = -360f * Mathf.Sign(itsTransform.position.x);
        itsActiveFlag = true;
    }

    private void Standby()
    {
        itsActiveFlag = false;
    }
}
