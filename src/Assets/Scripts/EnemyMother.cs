/*
 * Directs one round of enemy attacks. Start gives each of the five field sensors its index, and
 * the sensor the beam last aimed at becomes itsSensorId, which every sortie passes on to pick the
 * entry point. IntrudeSequence starts the game timer, launches enemies 0 to 2 with staggered
 * delays, and then every 0.1 s re-sorties any idle enemy, holding 3 and 4 back until positional
 * conditions are met. When GameTimer calls TimeOut the loop ends and every enemy is told to
 * withdraw; once none is busy the timer is reset and the game-over signal fires.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyMother : MonoBehaviour
{
    /// <summary>
    /// Needs at least five entries, because IntrudeSequence addresses enemies 0 to 4 directly.
    /// </summary>
    [SerializeField]
    private GameObject[] itsEnemyObject;
    [SerializeField]
    private FieldFrameSensor[] itsFieldSensor = new FieldFrameSensor[5];

    private GameTimer itsGameTimer;
    private int itsEnemyCount;
    private EnemyController[] itsEnemy;
    /// <summary>
    /// Stays 2 until a sensor reports a beam aim.
    /// </summary>
    private int itsSensorId = 2;
    private Vector3 itsSortiePosition = Vector3.zero;
    private bool itsTimeOutFlag;
    private Action itsGameOverSignal;

    //	function

    private void Awake()
    {
        //  initialize the enemy controllers
        itsEnemyCount = itsEnemyObject.Length;
        itsEnemy = new EnemyController[itsEnemyCount];
        for (int i = 0; i < itsEnemyCount; i++)
        {
            itsEnemy[i] = itsEnemyObject[i].GetComponent<EnemyController>();
        }
        itsGameTimer = GetComponent<GameTimer>();
        itsGameTimer.SetDelegate(TimeOut);
    }

    private void Start()
    {
        //  intitialize the framesensors
        for (int i = 0; i < 5; i++)
        {
            itsFieldSensor[i].Setup(i, SensorData);
        }
    }

    //	function public

    public void Intrude()
    {
        StartCoroutine(IntrudeSequence());
    }

    private IEnumerator IntrudeSequence()
    {
        // Enemy 4 becomes eligible 30 s after the round starts and again 30 s after each of its
        // sorties.
        float theEnemy4Time = Time.time + 30f;
        yield return null;
        BroadcastMessage("InitializeEnemy");
        itsGameTimer.StartTimer(
            (Input.GetKey("right alt")) ? 50 : 200);
        itsTimeOutFlag = false;
        {
            Vector3[] thePos = new Vector3[itsEnemyCount];
            SortieEnemy(0);
            yield return new WaitForSeconds(0.5f);
            SortieEnemy(1);
            yield return new WaitForSeconds(2.5f);
            SortieEnemy(2);
            yield return new WaitForSeconds(2f);
            while (!itsTimeOutFlag)
            {
                //	check enemy is on busy
                for (int i = 0; i < itsEnemyCount; i++)
                {
                    thePos[i] = itsEnemy[i].transform.position;
                }
                if (!itsEnemy[0].RefBusy())
                {
                    SortieEnemy(0);
                }
                if (!itsEnemy[1].RefBusy())
                {
                    SortieEnemy(1);
                }
                if (!itsEnemy[2].RefBusy())
                {
                    SortieEnemy(2);
                }
                if (!itsEnemy[3].RefBusy())
                {
                    // Enemy 3 launches only when enemies 1 and 2 are each either above y 149 or
                    // near the centre, within |x| 40 and 30 respectively.
                    if (149f < thePos[1].y || Mathf.Abs(thePos[1].x) < 40f)
                    {
                        if (149f < thePos[2].y || Mathf.Abs(thePos[2].x) < 30f)
                        {
                            SortieEnemy(3);
                        }
                    }
                }
                if (!itsEnemy[4].RefBusy() && theEnemy4Time < Time.time)
                {
                    // Enemy 4 also needs the beam on an outer sensor, 0 or 4, and enemies 0 to 2
                    // all above y 60.
                    if (itsSensorId == 0 || itsSensorId == 4)
                    {
                        if (60f < thePos[0].y && 60f < thePos[1].y && 60f < thePos[2].y)
                        {
                            SortieEnemy(4);
                            theEnemy4Time = Time.time + 30f;
                        }
                    }
                }
                //	wait a short interval while
                yield return new WaitForSeconds(0.1f);
            }
        }
        // Seeded with the enemy count so the polling loop runs at least once.
        int theBusyCount = itsEnemyCount;
        for (int i = 0; i < itsEnemyCount; i++)
        {
            itsEnemy[i].Withdraw();
        }
        while (0 < theBusyCount)
        {
            theBusyCount = 0;
            for (int i = 0; i < itsEnemyCount; i++)
            {
                if (itsEnemy[i].RefBusy())
                {
                    theBusyCount++;
                }
            }
            //	wait a short interval while
            yield return new WaitForSeconds(0.1f);
        }
        itsGameTimer.ResetTimer();
        yield return null;
        itsGameOverSignal();
    }

    private void SortieEnemy(int theEnemyId)
    {
        //	enemy's bebavior is depending on beam position
        itsEnemy[theEnemyId].Sortie(itsSensorId);
    }

    private void TimeOut()
    {
        itsTimeOutFlag = true;
    }

    private void SensorData(int theId)
    {
        itsSensorId = theId;
    }

    public void SetDelegate(Action theGameOverSignal)
    {
        itsGameOverSignal = theGameOverSignal;
    }
}
