/*
 * Plays an enemy's death explosion. On Dead it detaches from its parent, sounds the explosion and
 * switches on all cached child objects, then polls once a second until every child is inactive. It
 * then reattaches at the parent's origin, waiting a frame before and after, and calls the done
 * signal, which EnemyController uses to broadcast Standby and free the enemy.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyExplosion : MonoBehaviour
{
    [SerializeField]
    private float itsAudioLevel;

    private Transform itsTransform;
    private Transform itsParent;

    private GameObject[] itsChildObject;
    private int itsChildCount;

    private Action itsDoneSignal;

    //	function

    void Awake()
    {
        //	initialize itsTransform
        itsTransform = transform;

        //	initialize itsParent
        itsParent = itsTransform.parent;
        //	initialize childs data
        itsChildCount = itsTransform.childCount;
        itsChildObject = new GameObject[itsChildCount];
        for (int i = 0; i < itsChildCount; i++)
        {
            itsChildObject[i] = itsTransform.GetChild(i).gameObject;
        }
    }
    //	message from EnemyController

    private void Dead()
    {
        // Detached before EnemyController moves the enemy back a frame later, so the blast stays
        // where the enemy died.
        itsTransform.parent = null;
        StartCoroutine(DestroySequence());
    }

    private IEnumerator DestroySequence()
    {
        bool theActiveFlag = true;
        AudioClipPlayer.PlayExplosion(itsAudioLevel);
        //	production on
        for (int i = 0; i < itsChildCount; i++)
        {
            itsChildObject[i].SetActive(true);
        }
        while (theActiveFlag)
        {
            yield return new WaitForSeconds(1.0f);  //  time to explosion
            //	check production finished ?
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
        // Reset to local origin so the explosion follows the enemy on its next sortie.
        itsTransform.parent = itsParent;
        itsTransform.localPosition = Vector3.zero;
        yield return null;
        itsDoneSignal();
    }

    public void SetDelegate(Action theDoneSignal)
    {
        itsDoneSignal = theDoneSignal;
    }
}
