/*
 * Turns an enemy into a proximity bomb: once woken, it checks every frame for colliders on the
 * masked layers within itsSensorRange, passes itsHitCount to each one that has a BombAffecter, and
 * then reports the trigger to its owner. The owner answers by broadcasting Bomb. That detaches
 * this object so its child effects play at the blast point, and once every child has gone inactive
 * it reattaches and reports done. WakeUp arms the sensor and Dead disarms it, so a destroyed enemy
 * does not detonate.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyBomb : MonoBehaviour
{
    [SerializeField]
    private float itsSensorRange = 3.0f;
    [SerializeField]
    private int itsHitCount = 1;

    [SerializeField]
    private float itsAudioLevel;

    private Transform itsTransform;
    private Transform itsParent;
    /// <summary>
    /// Cached in Awake and all switched on by BombSequence; the children's activeSelf state is what
    /// ends that sequence.
    /// </summary>
    private GameObject[] itsChildObject;
    private int itsChildCount;
    /// <summary>
    /// Bits 16 and 18 are set, so OverlapSphere only returns colliders on those two layers.
    /// </summary>
    private readonly int itsTargetLayer = (1 << 16) | (1 << 18);    //  Enemy or BeamTip 
    private bool itsSensorFlag;
    private Action itsTriggerSignal;
    private Action itsDoneSignal;

    //  function

    private void Awake()
    {
        itsTransform = transform;
        itsParent = itsTransform.parent;
        itsChildCount = itsTransform.childCount;
        itsChildObject = new GameObject[itsChildCount];
        for (int i = 0; i < itsChildCount; i++)
        {
            itsChildObject[i] = itsTransform.GetChild(i).gameObject;
        }
    }

    private void Update()
    {
        if (itsSensorFlag)
        {
            var hitColliders = Physics.OverlapSphere(
                itsTransform.position, itsSensorRange, itsTargetLayer);
            if (hitColliders is not null && 0 < hitColliders.Length)
            {
                // Cleared before any hit is passed on, so the bomb fires at most once per WakeUp
                // even if the sphere still overlaps next frame.
                itsSensorFlag = false;
                foreach (var hitCollider in hitColliders)
                {
                    BombAffecter theBombAffecter = hitCollider.GetComponent<BombAffecter>();
                    if (theBombAffecter is not null)
                    {
                        theBombAffecter.BombHit(itsHitCount);
                    }
                }
                // EnemyController answers by broadcasting Bomb, which is what starts BombSequence
                // here.
                itsTriggerSignal();
            }
        }
    }

    private void WakeUp()
    {
        itsSensorFlag = true;
    }

    private void Dead()
    {
        itsSensorFlag = false;
    }

    private void Bomb()
    {
        // Detaching keeps the blast in place while EnemyController moves the enemy back to its
        // standby position a frame later.
        itsTransform.parent = null;
        StartCoroutine(BombSequence());
    }

    private IEnumerator BombSequence()
    {
        bool theActiveFlag = true;
        AudioClipPlayer.PlayBomb(itsAudioLevel);
        for (int i = 0; i < itsChildCount; i++)
        {
            itsChildObject[i].SetActive(true);
        }
        while (theActiveFlag)
        {
            // Polls once a second; with no children the loop ends after its first wait.
            yield return new WaitForSeconds(1f);
            theActiveFlag = false;
            for (int j = itsChildCount - 1; 0 <= j; j--)
            {
                if (itsChildObject[j].activeSelf)
                {
                    theActiveFlag = true;
                    break;
                }
            }
        }
        yield return null;
        // Reattached at the parent's origin so it moves with the enemy again on the next sortie.
        itsTransform.parent = itsParent;
        itsTransform.localPosition = Vector3.zero;
        yield return null;
        itsDoneSignal();
    }

    public void SetDelegate(Action theTriggerSignal, Action theDoneSignal)
    {
        itsTriggerSignal = theTriggerSignal;
        itsDoneSignal = theDoneSignal;
    }
}
