/*
 * Tracks an enemy's life through three levels. Level 0 recovers slowly and takes beam or extra
 * damage. Level 1 starts once life falls to itsDamageLimit and then drains on its own. Level 2 is
 * reported when life reaches zero. Each change goes to EnemyController through itsDamageSignal,
 * and WakeUp must run before any damage counts because itsActiveFlag gates both the per-frame
 * update and every hit.
 */
using System;
using UnityEngine;

public class EnemyLifeController : MonoBehaviour
{
    [SerializeField]
    private float itsMaxLife = 1;
    [SerializeField]
    private float itsDamageLimit = 0.1f;
    [SerializeField]
    private float itsRecoverSpeed = 0.02f;

    private float itsLife;
    private int itsDamageLevel;

    private bool itsActiveFlag;
    private Action<int> itsDamageSignal;

    //	function

    private void Awake()
    {
        //	initialize the beam system
        GetComponent<BeamAffecter>().SetDelegate(BeamHit, BeamAim);
    }

    private void LateUpdate()
    {
        if (itsActiveFlag)
        {
            switch (itsDamageLevel)
            {
                case 0:
                    //	enemy life is being greater than 0
                    if (itsLife < itsMaxLife - itsRecoverSpeed)
                    {
                        itsLife += itsRecoverSpeed * Time.deltaTime;
                    }
                    if (itsLife <= itsDamageLimit)
                    {
                        itsDamageLevel = 1;
                        itsDamageSignal(itsDamageLevel);
                    }
                    break;
                case 1:
                    //	enemy is in damage but life is more than 0
                    itsLife -= itsDamageLimit * Time.deltaTime;
                    if (itsLife <= 0)
                    {
                        itsDamageLevel = 2;
                        itsDamageSignal(itsDamageLevel);
                        // Inactive after death, so later hits and this switch are skipped until
                        // the next WakeUp.
                        itsActiveFlag = false;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    //	message from EnemyController

    private void WakeUp()
    {
        itsLife = itsMaxLife;  //  reset life
        itsDamageLevel = 0;
        itsActiveFlag = true;
    }

    private void Bomb()
    {
        itsActiveFlag = false;
    }

    private void Standby()
    {
        itsActiveFlag = false;
    }

    //	message from BeamAffecter

    private void BeamHit(float theHitCount)
    {
        if (itsActiveFlag)
        {
            itsLife -= theHitCount;
        }
    }

    private void BeamAim()
    {
    }

    //	message when damaged by bomb or walker

    public void ExtraDamage(float theDamage)
    {
        if (itsActiveFlag)
        {
            itsLife -= theDamage;
        }
    }
    
    public void SetDelegate(Action<int> theDamageSignal)
    {
        itsDamageSignal = theDamageSignal;
    }
}
