/*
 * Drives a walker enemy that drops onto the field, walks toward the centre and can release bombs.
 * After MoveSortiePosition places it at y 65 near one edge, WakeUp starts ENTER: it falls to y
 * 1.5, damages itself on landing, floats up to 2.5, then walks inward in MOVEL or MOVER until it
 * passes x 25 or -25 and stops. GoAway lifts it slowly through EXIT1 and fast through EXIT2, and
 * it asks EnemyController to withdraw once above y 70. BombTest lets BombReleaser drop bombs only
 * while it walks or stands, and GetScoreRate rewards kills during the descent.
 */
using UnityEngine;

public class EnemyWalkerController : MonoBehaviour
{
    private Transform itsTransform;
    private EnemyController itsEnemyController;

    private enum enumWalkerPhase
    {
        INIT = 0, STANDBY, ENTER, FLOAT, MOVEL, MOVER, STOP, DAMAGE, DEAD, EXIT1, EXIT2
    };
    private enumWalkerPhase itsPhase;

    private Vector3 itsPosition = Vector3.zero;
    private Vector3 itsSortiePoint = new Vector3(0f, 65f, 0f);
    private readonly float itsMoveSpeed = 30f;
    private readonly (float, float)[] itsSortieTable =
    {
        (40f, 45f), (40f, 45f), (40f, 45f), (-45f, -40f), (-45f, -40f)
    };

    // function

    void Awake()
    {
        //  initialize itsTransform
        itsTransform = transform;
        itsEnemyController = GetComponent<EnemyController>();
        //  initialize the enemy controller
        itsEnemyController.SetDelegate(MoveSortiePosition, GetScoreRate);
        //  initialize the bomb
        GetComponent<BombReleaser>().Setup(3, 1.5f, BombTest);
    }

    private void Start()
    {
        //	phase into left stand by
        itsPhase = enumWalkerPhase.STANDBY;
    }

    void Update()
    {
        switch (itsPhase)
        {
            case enumWalkerPhase.ENTER:
            {
                    // Falls at 30 units per second, so the drop from 65 to 1.5 takes a little over
                    // two seconds.
                    float theY = itsPosition.y - itsMoveSpeed * Time.deltaTime;
                    if (theY <= 1.5f)
                    {
                        AudioClipPlayer.PlayWalker();
                        // Sent to this object and its children; EnemyLifeController.ExtraDamage
                        // takes 0.2 off life while active, so each landing costs life.
                        BroadcastMessage("ExtraDamage", 0.2f);
                        theY = 1.5f;
                        itsPhase = enumWalkerPhase.FLOAT;
                    }
                    itsPosition.y = theY;
                    itsTransform.position = itsPosition;
                }
                break;
            case enumWalkerPhase.FLOAT:
                {
                    float theY = itsPosition.y + 0.5f * Time.deltaTime;
                    if (2.5f <= theY)
                    {
                        theY = 2.5f;
                        // Walks toward x 0: from the right side it goes left, otherwise right.
                        itsPhase = 0 < itsPosition.x
                            ? enumWalkerPhase.MOVEL
                            : enumWalkerPhase.MOVER;
                    }
                    itsPosition.y = theY;
                    itsTransform.position = itsPosition;
                }
                break;
            case enumWalkerPhase.MOVEL:
                {
                    // Walks at 3 units per second, so from x 42 it passes 25 in under six seconds;
                    // STOP then holds it still.
                    float theX = itsPosition.x - itsMoveSpeed * 0.1f * Time.deltaTime;
                    if (theX < 25f)
                    {
                        itsPhase = enumWalkerPhase.STOP;
                    }
                    itsPosition.x = theX;
                    itsTransform.position = itsPosition;
                }
                break;
            case enumWalkerPhase.MOVER:
                {
                    float theX = itsPosition.x + itsMoveSpeed * 0.1f * Time.deltaTime;
                    if (-25f < theX)
                    {
                        itsPhase = enumWalkerPhase.STOP;
                    }
                    itsPosition.x = theX;
                    itsTransform.position = itsPosition;
                }
                break;
            case enumWalkerPhase.DAMAGE:
            {
                // A damaged walker sinks back to the ground at 3 units per second and stays there.
                if (1.5f < itsPosition.y)
                {
                    float theY = itsPosition.y - itsMoveSpeed * 0.1f * Time.deltaTime;
                    if (theY <= 1.5f)
                    {
                        theY = 1.5f;
                    }
                    itsPosition.y = theY;
                    itsTransform.position = itsPosition;
                }
                break;
            }
            case enumWalkerPhase.EXIT1:
                {
                    // Rises about 1 unit per second until above 5.5; EXIT2 then climbs at about
                    // 10.
                    float theY = itsPosition.y + itsMoveSpeed * 0.03333f * Time.deltaTime;
                    if (5.5f < theY)
                    {
                        itsPhase = enumWalkerPhase.EXIT2;
                    }
                    itsPosition.y = theY;
                    itsTransform.position = itsPosition;
                }
                break;
            case enumWalkerPhase.EXIT2:
                {
                    float theY = itsPosition.y + itsMoveSpeed * 0.3333f * Time.deltaTime;
                    if (70f <= theY)
                    {
                        // Called every frame while above 70. Withdraw broadcasts GoAway back here,
                        // setting EXIT1 for one frame, but y is already above 5.5, so it returns
                        // to EXIT2 and keeps climbing until EnemyController sees it past its top
                        // bound and broadcasts Standby.
                        itsEnemyController.Withdraw();
                    }
                    itsPosition.y = theY;
                    itsTransform.position = itsPosition;
                }
                break;
            default:
                break;
        }
    }

    //  function private

    private void MoveSortiePosition(int theBeamPosition)
    {
        //  choose random x position from the table
        (float, float) thePositionRange = itsSortieTable[theBeamPosition];
        float theMinRange = thePositionRange.Item1;
        float theMaxRange = thePositionRange.Item2;
        // At the middle sensor, x is mirrored half the time, so it falls in 40..45 or -45..-40 at
        // random.
        if (theBeamPosition == 2 && Random.value < 0.5f)
        {
            theMinRange *= -1f;
            theMaxRange *= -1f;
        }
        itsSortiePoint.x = Random.Range(theMinRange, theMaxRange);
        //  put enemy on sortie position
        itsTransform.position = itsSortiePoint;
    }

    private bool BombTest()
    {
        bool theOKFlag = false;
        switch (itsPhase)
        {
            case enumWalkerPhase.MOVEL:
            case enumWalkerPhase.MOVER:
            case enumWalkerPhase.STOP:
                theOKFlag = true;
                break;
            default:
                break;
        }
        return theOKFlag;
    }

    //  message from EnemyController

    private void InitializeEnemy()
    {
    }

    void WakeUp()
    {
        itsPosition = itsTransform.position;
        itsPhase = enumWalkerPhase.ENTER;
    }

    void GoAway()
    {
        itsPhase = enumWalkerPhase.EXIT1;
    }

    void Damage()
    {
        // Only the ground phases react; a hit during ENTER or the exit phases leaves the movement
        // unchanged.
        if (itsPhase == enumWalkerPhase.STOP ||
            itsPhase == enumWalkerPhase.MOVEL ||
            itsPhase == enumWalkerPhase.MOVER ||
            itsPhase == enumWalkerPhase.FLOAT)
        {
            itsPhase = enumWalkerPhase.DAMAGE;
        }
    }

    void Dead()
    {
        itsPhase = enumWalkerPhase.DEAD;
    }

    void Standby()
    {
        itsPhase = enumWalkerPhase.STANDBY;
    }

    private float GetScoreRate()
    {
        // For example, a kill during the drop or float doubles the score, while one in EXIT2 gives
        // 0.8 times.
        float theValue = 1f;
        switch (itsPhase)
        {
            case enumWalkerPhase.MOVEL:
            case enumWalkerPhase.MOVER:
                theValue = 1.1f;
                break;
            case enumWalkerPhase.ENTER:
            case enumWalkerPhase.FLOAT:
                theValue = 2f;
                break;
            case enumWalkerPhase.EXIT2:
                theValue = 0.8f;
                break;
            default:
                break;
        }
        return theValue;
    }
}
