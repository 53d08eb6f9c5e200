/*
 * Grades recent frame times against the display refresh rate as load levels 0 to 3. Update marks a
 * level when a frame runs longer than 1.5, 2.5 or 3.5 refresh periods, and holds that level for
 * itsHoldTime seconds. GetStatus reports the highest level whose hold has not yet run out.
 */
using UnityEngine;

public class FrameRateMonitor : MonoBehaviour
{
    [SerializeField]
    float itsHoldTime = 0.5f;

    float itsRefreshRate;

    float itsLimit1;
    float itsLimit2;
    float itsLimit3;

    float itsLoadTime1;
    float itsLoadTime2;
    float itsLoadTime3;


    void Awake()
    {
        itsRefreshRate = (float)Screen.currentResolution.refreshRateRatio.value;

        // At 60 Hz the limits are 0.025, about 0.042 and about 0.058 seconds.
        itsLimit1 = 1.5f / itsRefreshRate;
        itsLimit2 = 2.5f / itsRefreshRate;
        itsLimit3 = 3.5f / itsRefreshRate;
    }


    void Update()
    {
        float theDelta;
        theDelta = Time.deltaTime;

        // The checks are nested, so a frame over a higher limit also renews every lower level.
        if (itsLimit1 < theDelta)
        {
            float theTimeLimit;
            theTimeLimit = Time.time + itsHoldTime;

            itsLoadTime1 = theTimeLimit;

            if (itsLimit2 < theDelta)
            {
                itsLoadTime2 = theTimeLimit;

                if (itsLimit3 < theDelta)
                {
                    itsLoadTime3 = theTimeLimit;
                }
            }
        }
    }


    public int GetStatus()
    {
        int theCondition = 0;
        // Hold times start at 0, so the status stays 0 until a slow frame has been seen.
        float theCurrent = Time.time;

        if (theCurrent < itsLoadTime3)
        {
            theCondition = 3;
        }
        else if (theCurrent < itsLoadTime2)
        {
            theCondition = 2;
        }
        else if (theCurrent < itsLoadTime1)
        {
            theCondition = 1;
        }

        return theCondition;
    }


    public int GetRefreshRate()
    {
        // A 59.94 Hz display reports 60.
        return Mathf.RoundToInt(itsRefreshRate);
    }
}
