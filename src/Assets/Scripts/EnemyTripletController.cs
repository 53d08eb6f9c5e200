/*
 * Moves a triplet enemy in a straight line for EnemyController. MoveSortiePosition puts it at y 60
 * with x drawn from a narrow band chosen by the beam's sensor, and WakeUp fixes a velocity of 15
 * units per second toward itsTargetPoint. ENTER passes straight to MOVE, and both MOVE and DAMAGE
 * keep applying that velocity, so damage does not change its path; other phases leave it in place.
 */
using UnityEngine;

public class EnemyTripletController : MonoBehaviour
{
    private Transform itsTransform;

    private enum enumTripletPhase
    {
        INIT = 0, STANDBY, ENTER, MOVE, DAMAGE, DEAD, BOMB
    };
    private enumTripletPhase itsPhase;

    private Vector3 itsPosition = Vector3.zero;
    private Vector3 itsSortiePoint = new Vector3(0f, 60f, 0f);
    private Vector3 itsMoveVector = Vector3.zero;
    private readonly float itsMoveSpeed = 15f;
    private readonly Vector3 itsTargetPoint = new Vector3(0f, 4f, 0f);
    private readonly (float, float)[] itsSortieTable =
    {
        (-8f, 8f), (0f, 8f), (-8f, 8f), (-8f, 0f), (-8f, 8f)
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
        itsPhase = enumTripletPhase.STANDBY;
    }

    void Update()
    {
        switch (itsPhase)
        {
            case enumTripletPhase.ENTER:
                itsPhase = enumTripletPhase.MOVE;
                break;
            case enumTripletPhase.MOVE:
            case enumTripletPhase.DAMAGE:
                itsPosition += itsMoveVector * Time.deltaTime;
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
        // Sensor 1 keeps x in 0..8 and sensor 3 in -8..0, while the others span -8..8.
        float theMinRange = thePositionRange.Item1;
        float theMaxRange = thePositionRange.Item2;
        itsSortiePoint.x = Random.Range(theMinRange, theMaxRange);
        //  put enemy on sortie position
        itsTransform.position = itsSortiePoint;
    }

    //  message from EnemyController

    private void WakeUp()
    {
        itsPosition = itsTransform.position;
        // Computed once from the sortie point; for example, starting at (8, 60) it keeps heading
        // along the fixed line toward (0, 4).
        itsMoveVector = (itsTargetPoint - itsPosition).normalized * itsMoveSpeed;
        itsPhase = enumTripletPhase.ENTER;
    }

    private void GoAway()
    {
    }

    private void Damage()
    {
        itsPhase = enumTripletPhase.DAMAGE;
    }

    private void Dead()
    {
        itsPhase = enumTripletPhase.DEAD;
    }

    private void Bomb()
    {
        itsPhase = enumTripletPhase.BOMB;
    }

    private void Standby()
    {
        itsPhase = enumTripletPhase.STANDBY;
    }

    private float GetScoreRate()
    {
        // The rate rises by 0.033 per unit above y 20, giving about 1.99 at y 50, and is 1 at or
        // below 20.
        return 1f + Mathf.Max(itsTransform.position.y - 20f, 0f) * 0.033f;
    }
}
