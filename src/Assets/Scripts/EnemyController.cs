/*
 * Runs one enemy's sortie cycle and fans its events out, through BroadcastMessage, to the
 * components on this object and its children. EnemyMother calls Sortie, which marks the enemy
 * busy, lets the concrete controller place it through itsSortieSignal, and broadcasts WakeUp.
 * Life, explosion and bomb components report back through the delegates wired in Awake.
 * Withdrawal, explosion-done and bomb-done each broadcast Standby and clear itsBusyFlag, which
 * RefBusy reports to EnemyMother, and the transform is returned to the position it had in Awake.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Transform itsTransform;

    [SerializeField]
    private float itsMarginX = 3f;
    [SerializeField]
    private float itsMarginY = 3f;
    [SerializeField]
    private int itsScore = 1;

    private Vector3 itsStandbyPosition;
    private bool itsBusyFlag;
    /// <summary>
    /// Set by any life damage; once true, Withdraw does nothing for the rest of the sortie because
    /// the enemy is already ending through its damage, death or bomb path.
    /// </summary>
    private bool itsDamageFlag;
    private bool itsWithdrawFlag;
    private Action<int> itsSortieSignal;
    private Func<float> itsScoreRateInquiry;

    //  function

    private void Awake()
    {
        itsTransform = transform;
        itsStandbyPosition = itsTransform.position;

        //  connect up with EnemyLifeController
        GetComponentInChildren<EnemyLifeController>().SetDelegate(LifeDamage);

        //  connect up with EnemyExplosion
        GetComponentInChildren<EnemyExplosion>().SetDelegate(ExplosionDone);

        //  connectc up with EnemyBomb if available
        GetComponentInChildren<EnemyBomb>()?.SetDelegate(BombTrigger, BombDone);
    }

    private void Update()
    {
        if (itsWithdrawFlag)
        {
            Vector3 thePosition = itsTransform.position;
            // With both margins at 3, this fires once y exceeds 60 or x leaves the range -51 to
            // 51.
            if (57f + itsMarginY < thePosition.y || 48f + itsMarginX < Mathf.Abs(thePosition.x))
            {
                itsWithdrawFlag = false;
                BroadcastMessage("Standby");
                StartCoroutine(ResetSequence());
            }
        }
    }

    private IEnumerator ResetSequence()
    {
        yield return null;
        itsTransform.position = itsStandbyPosition;
        itsBusyFlag = false;
    }

    //  function public

    public void Sortie(int theBeamPosition)
    {
        itsBusyFlag = true;
        itsDamageFlag = false;
        itsWithdrawFlag = false;
        // Runs before WakeUp so components that read their position in WakeUp see the new sortie
        // point.
        itsSortieSignal(theBeamPosition);
        BroadcastMessage("WakeUp");
    }

    public void Withdraw()
    {
        if (!itsDamageFlag)
        {
            //	target is not on(Enemy was destroyed by direct hit or bomb)
            //	withdrawing process is not needed
            BroadcastMessage("GoAway");
            itsWithdrawFlag = true;
        }
    }

    //  message from EnemyLifeController

    private void LifeDamage(int theLevel)
    {
        itsWithdrawFlag = false;
        itsDamageFlag = true;
        if (theLevel == 1)  //  damage
        {
            BroadcastMessage("Damage");
            return;
        }
        //  dead
        int theScore = Mathf.RoundToInt(itsScore * itsScoreRateInquiry());
        // Dead is broadcast first so EnemyExplosion detaches before DeadSequence moves this object
        // away a frame later.
        BroadcastMessage("Dead");
        StartCoroutine(DeadSequence());
        ScoreManager.AddScore(theScore);
    }

    private IEnumerator DeadSequence()
    {
        yield return null;
        itsTransform.position = itsStandbyPosition;
    }

    //  message from EnemyExplosion or EnemyBomb

    private void ExplosionDone()
    {
        BroadcastMessage("Standby");
        itsBusyFlag = false;
    }

    private void BombTrigger()
    {
        BroadcastMessage("Bomb");
        StartCoroutine(BombSequence());
    }

    private IEnumerator BombSequence()
    {
        yield return null;
        itsTransform.position = itsStandbyPosition;
    }

    private void BombDone()
    {
        BroadcastMessage("Standby");
        itsBusyFlag = false;
    }

    //  function public

    public bool RefBusy()
    {
        return itsBusyFlag;
    }

    public void SetDelegate(Action<int> theSortieSignal,
        Func<float> theScoreRateInquiry)
    {
        itsSortieSignal = theSortieSignal;
        itsScoreRateInquiry = theScoreRateInquiry;
    }
}
