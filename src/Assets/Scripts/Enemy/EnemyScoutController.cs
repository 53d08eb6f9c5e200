/*
 * Runs a scout enemy. MoveSortiePosition places it by beam position, and WakeUp starts it
 * descending to y 55. It then shuttles between random turning points, pausing 0.2 s at each, while
 * itsRound counts completed turns. GoAway sends it up to y 90, and GetScoreRate rewards an early
 * kill.
 */
using System;
using UnityEngine;

public class EnemyScoutController : MonoBehaviour
{
	private Transform itsTransform;
	private Vector3 itsPosition = Vector3.zero;
	private Vector3 itsSortiePoint = new Vector3(0, 60, 0);
	/// <summary>
	/// Holds the x limit for the current leg; it is set again at each turn.
	/// </summary>
	private float itsTurningPoint = 25f;
	private float itsWaitTime;
	private readonly float itsMoveSpeed = 7f;
	private int itsRound;
	/// <summary>
	/// Gives the start x range for beam positions 0 to 4; row 2 may be mirrored in
	/// MoveSortiePosition.
	/// </summary>
	private readonly (float, float)[] itsSortieTable =
		new (float, float)[]{
			( 10f, 25f),
			( 15f, 30f),
			( 25f, 30f),
			(-30f, -15f),
			(-25f, -10f)
		};

	private enumScoutPhase itsPhase;
	private enum enumScoutPhase {
		INIT,
		STANDBY,
		ENTER,
		MOVEL,
		MOVER,
		STOPL,
		STOPR,
		DAMAGE,
		DEAD,
		EXIT
	}

	void Awake() {
		itsTransform = transform;
		GetComponent<EnemyController>().SetDelegate(MoveSortiePosition, GetScoreRate);
	}

	void Start() {
		itsPhase = enumScoutPhase.STANDBY;
	}

	void Update() {
		switch (itsPhase) {
			case enumScoutPhase.ENTER:
				{
					// 基本左右を行き来するので移動アクションはそれぞれで書く
					float theY = itsPosition.y - itsMoveSpeed * Time.deltaTime;
					// From the right side the first leg runs left to −25; otherwise it runs right
					// to 25.
					if (theY < 55) {
						theY = 55;
						if (0 < itsPosition.x) {
							itsTurningPoint = -25f;
							itsPhase = enumScoutPhase.MOVEL;
						} else {
							itsTurningPoint = 25f;
							itsPhase = enumScoutPhase.MOVER;
						}
					}
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumScoutPhase.MOVEL:
				{
					float theX = itsPosition.x - itsMoveSpeed * Time.deltaTime;
					if (theX <= itsTurningPoint) {
						theX = itsTurningPoint;
						// The pause ends once Time.time passes this deadline.
						itsWaitTime = Time.time + 0.2f;
						itsPhase = enumScoutPhase.STOPL;
					}
					itsPosition.x = theX;
					itsTransform.position = itsPosition;
				}
				break;
			case enumScoutPhase.MOVER:
				{
					float theX = itsPosition.x + itsMoveSpeed * Time.deltaTime;
					if (itsTurningPoint <= theX) {
						theX = itsTurningPoint;
						itsWaitTime = Time.time + 0.2f;
						itsPhase = enumScoutPhase.STOPR;
					}
					itsPosition.x = theX;
					itsTransform.position = itsPosition;
				}
				break;
			case enumScoutPhase.STOPL:
				{
					if (itsWaitTime < Time.time) {
						// Each finished pause counts a round, so the first leg is round 1.
						itsRound++;
						// Later right turns land randomly between 20 and 25, so the legs vary.
						itsTurningPoint = UnityEngine.Random.Range(20f, 25f);
						itsPhase = enumScoutPhase.MOVER;
					}
				}
				break;
			case enumScoutPhase.STOPR:
				{
					if (itsWaitTime < Time.time) {
						itsRound++;
						itsTurningPoint = UnityEngine.Random.Range(-25f, -20f);
						itsPhase = enumScoutPhase.MOVEL;
					}
				}
				break;
			case enumScoutPhase.DAMAGE:
				{
					// A damaged scout sinks at 10% speed.
					float theY = itsPosition.y - itsMoveSpeed * 0.1f * Time.deltaTime;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumScoutPhase.EXIT:
				{
					float theY = itsPosition.y + itsMoveSpeed * Time.deltaTime;
					if (90 <= theY) {
						// Stops at y 90 and stays there until another message changes the phase.
						theY = 90;
					}
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
		}
	}

	void MoveSortiePosition(int theBeamPosition) {
		(float, float) thePositionRange = itsSortieTable[theBeamPosition];
		float theMinRange = thePositionRange.Item1;
		float theMaxRange = thePositionRange.Item2;
		if (theBeamPosition == 2) {
			// 2の時はランダムで左右を反転
			if (UnityEngine.Random.value < 0.5f) {
				theMinRange *= -1f;
				theMaxRange *= -1f;
			}
		}
		itsSortiePoint.x = UnityEngine.Random.Range(theMinRange, theMaxRange);
		itsTransform.position = itsSortiePoint;
	}

	void WakeUp() {
		// Starting each sortie at round 1 resets the score bonus.
		itsRound = 1;
		itsPosition = itsTransform.position;
		itsPhase = enumScoutPhase.ENTER;
	}

	void GoAway() {
		// 念の為にEXITを拾っておく
		itsPhase = enumScoutPhase.EXIT;
	}

	void Damage() {
		itsPhase = enumScoutPhase.DAMAGE;
	}

	void Dead() {
		itsPhase = enumScoutPhase.DEAD;
	}

	void Standby() {
		itsPhase = enumScoutPhase.STANDBY;
	}

	float GetScoreRate() {
		// Killed before the first turn gives 1.0625, after one turn 1.03125, and any later kill 1.
		if (itsRound == 1) {
			// 一発で撃破
			return 1.0625f;
		} else if (itsRound == 2) {
			// 二発で撃破
			return 1.03125f;
		} else {
			return 1f;
		}
	}
}
