/*
 * Tells EnemyMother which field frame sensor the beam is aiming at.
 */
using System;
using UnityEngine;

public class FieldFrameSensor : MonoBehaviour
{
    private int itsId;
    private Action<int> itsSensorSignal;

    //	function

    private void Awake()
    {
        //	initialize the beam system
        GetComponent<BeamAffecter>().SetDelegate(BeamHit, BeamAim);
    }
    //	function public

    private void BeamHit(float theHitCount)
    {
    }

    private void BeamAim()
    {
        // Sends the index EnemyMother assigned in Start; beam hits are ignored.
        itsSensorSignal(itsId);
    }

    public void Setup(int theId, Action<int> theSensorSignal)
    {
        itsId = theId;
        itsSensorSignal = theSensorSignal;
    }
}
