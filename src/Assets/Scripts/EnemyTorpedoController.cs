/*
 * Moves a torpedo enemy for EnemyController. MoveSortiePosition places it at y 60 with an x taken
 * from the band for the beam's sensor, and WakeUp turns it to face down. Update then drives a
 * phase machine: ENTER dives straight down, MOVE steers toward itsTargetPoint at constant speed,
 * and DAMAGE swings its heading back toward straight down while it keeps moving. In the other
 * phases it stays where it is until the next sortie.
 */
using UnityEngine;

public class EnemyTorpedoController : MonoBehaviour
{
    private Transform itsTransform;

    private enum enumTorpedoPhase
    {
        INIT = 0, STANDBY, ENTER, MOVE, DAMAGE, DEAD, BOMB
    };
    private enumTorpedoPhase itsPhase;

    private Vector3 itsPosition = Vector3.zero;
    private Vector3 itsSortiePoint = new Vector3(0f, 60f, 0f);
    private readonly float itsMoveSpeed = 15f;
    /// <summary>
    /// A z rotation of 180 turns transform.up toward negative y, so ENTER moves straight down.
    /// </summary>
    private readonly Vector3 itsStartEuler = new Vector3(0f, 0f, 180f);
    private readonly Vector3 itsTargetPoint = new Vector3(0f, 4f, 0f);
    private readonly (float, float)[] itsSortieTable =
    {
        (50f, 55f), (50f, 60f), (55f, 60f), (-60f, -50f), (-55f, -50f)
    };

    // function

    void Awake()
    {
        //  initialize itsTransform
        itsTransform = transform;
        //  initialize the enemy system
        GetComponent<EnemyController>().SetDelegate(
            MoveSortiePosition, GetScoreRate);
    }

    void Start()
    {
        //	phase into left stand by
        itsPhase = enumTorpedoPhase.STANDBY;
    }

    void Update()
    {
        switch (itsPhase)
        {
            case enumTorpedoPhase.ENTER:
                itsPosition += itsTransform.up * itsMoveSpeed * Time.deltaTime;
                itsTransform.position = itsPosition;
                if (itsPosition.y < 55f)
                {
                    itsPhase = enumTorpedoPhase.MOVE;
                }
                break;
            case enumTorpedoPhase.MOVE:
                Vector3 theDir = itsTransform.InverseTransformPoint(
                    itsTargetPoint).normalized;
                Vector3 theEuler = Vector3.zero;
                // A dir.y below 0.985 means the target is more than about 10 degrees off the nose,
                // so it turns at a fixed 90 degrees per second toward the target's side; closer
                // in, the turn rate scales with dir.x.
                if (theDir.y < 0.985f)
                {
                    theEuler.z = 0 < theDir.x ? -90f : 90f;
                }
                else
                {
                    theEuler.z = theDir.x * 500f;
                }
                itsTransform.localEulerAngles += theEuler * Time.deltaTime;

                itsPosition += itsTransform.up * itsMoveSpeed * Time.deltaTime;
                itsTransform.position = itsPosition;

                break;
            case enumTorpedoPhase.DAMAGE:
                Vector3 theDamageEuler = itsTransform.localEulerAngles;
                // Halves the gap to 180 degrees each second; for example 120 becomes 150 after one
                // second.
                theDamageEuler.z = (theDamageEuler.z - 180f) *
                    Mathf.Pow(0.5f, Time.deltaTime) + 180f;
                itsTransform.localEulerAngles = theDamageEuler;

                itsPosition += itsTransform.up * itsMoveSpeed * Time.deltaTime;
                itsTransform.position = itsPosition;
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
        // At the middle sensor the band is mirrored half the time, giving x in 55..60 or -60..-55;
        // sensor 0 gives 50..55.
        if (theBeamPosition == 2 && Random.value < 0.5f)
        {
            theMinRange *= -1f;
            theMaxRange *= -1f;
        }
        itsSortiePoint.x = Random.Range(theMinRange, theMaxRange);
        //  put torpedo on sortie position
        itsTransform.position = itsSortiePoint;
    }

    //  message from EnemyController

    void WakeUp()
    {
        itsPosition = itsTransform.position;
        itsTransform.localEulerAngles = itsStartEuler;
        itsPhase = enumTorpedoPhase.ENTER;
    }

    void GoAway()
    {
    }

    void Damage()
    {
        itsPhase = enumTorpedoPhase.DAMAGE;
    }

    void Dead()
    {
        itsPhase = enumTorpedoPhase.DEAD;
    }

    void Bomb()
    {
        itsPhase = enumTorpedoPhase.BOMB;
    }

    void Standby()
    {
        itsPhase = enumTorpedoPhase.STANDBY;
    }

    private float GetScoreRate()
    {
        // The score rate grows with distance from the origin: 1 within 20 units and 1.3 at a
        // distance of 50.
        float theValue = itsTransform.position.magnitude - 20f;
        return theValue <= 0
            ? 1f
            : 1f + theValue * 0.01f;
    }
}
