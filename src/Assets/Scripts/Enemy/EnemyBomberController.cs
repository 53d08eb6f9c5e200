/*
 * Drives a bomber through a phase machine each frame. It enters from the top, drifts diagonally
 * down to y 45 and crosses sideways, and BombReleaser asks BombTest whether to drop, up to five
 * times per sortie once past a random bomb point. It then climbs out and calls Withdraw at y 70.
 * EnemyController calls MoveSortiePosition for the start point and GetScoreRate for the score
 * factor; broadcast WakeUp, Damage, Dead and Standby switch phases.
 */
using System;
using UnityEngine;

public class EnemyBomberController : MonoBehaviour
{
	private Transform itsTransform;
	private EnemyController itsEnemyController;
	private int itsSortieCount;
	private float itsBombPoint;
	private int itsBombCount;
	private Vector3 itsPosition = Vector3.zero;
	private Vector3 itsSortiePoint = new Vector3(0, 65, 0);
	private readonly float itsMoveSpeed = 15f;
	/// <summary>
	/// Gives the x range for each beam position, 0 to 4: rows 0 to 2 start on the right and rows 3
	/// and 4 on the left.
	/// </summary>
	private readonly (float, float)[] itsSortieTable =
		new (float, float)[] {
			( 35f, 40f),
			( 35f, 40f),
			( 35f, 40f),
			(-40f, -35f),
			(-40f, -35f)
		};

	private enumBomberPhase itsPhase;
	private enum enumBomberPhase {
		INIT,
		STANDBY,
		ENTER1,
		ENTER2L,
		ENTER2R,
		MOVEL,
		MOVER,
		DAMAGE,
		DEAD,
		EXIT1L,
		EXIT1R,
		EXIT2
	}

	void Awake() {
		itsTransform = transform;
		itsEnemyController = GetComponent<EnemyController>();
		itsEnemyController.SetDelegate(MoveSortiePosition, GetScoreRate);
		// Five pooled bombs, released at least 0.05 s apart.
		GetComponent<BombReleaser>().Setup(5, 0.05f, BombTest);
	}

	void Start() {
		itsPhase = enumBomberPhase.STANDBY;
	}

	void Update() {
		switch (itsPhase) {
			case enumBomberPhase.ENTER1:
				{
					float theY = itsPosition.y - itsMoveSpeed * Time.deltaTime;
					if (theY < 50f) {
						// Starting on the right (x > 0) heads left, and the reverse.
						itsPhase = 0 < itsPosition.x ? enumBomberPhase.ENTER2L : enumBomberPhase.ENTER2R;
					}
					// This runs every frame of ENTER1, so each sortie starts BombTest and
					// GetScoreRate from zero drops.
					itsBombCount = 0;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.ENTER2L:
				{
					// 0.71 on each axis keeps the diagonal speed close to itsMoveSpeed, as 0.71 ×
					// √2 ≈ 1.004.
					float theDistance = itsMoveSpeed * 0.71f * Time.deltaTime;
					float theX = itsPosition.x - theDistance;
					float theY = itsPosition.y - theDistance;
					if (theY < 45f) {
						theY = 45f;
						// The random spread shrinks with sorties: on the first sortie the count is
						// 1, so it is ±15 around 2.41; on the third sortie it is ±7.5.
						itsBombPoint = 2.41f + UnityEngine.Random.Range(-30f, 30f) * (1f / (itsSortieCount + 1));
						itsPhase = enumBomberPhase.MOVEL;
					}
					itsPosition.x = theX;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.ENTER2R:
				{
					float theDistance = itsMoveSpeed * 0.71f * Time.deltaTime;
					float theX = itsPosition.x + theDistance;
					float theY = itsPosition.y - theDistance;
					if (theY < 45f) {
						theY = 45f;
						itsBombPoint = -2.41f + UnityEngine.Random.Range(-30f, 30f) * (1f / (itsSortieCount + 1));
						itsPhase = enumBomberPhase.MOVER;
					}
					itsPosition.x = theX;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.MOVEL:
				{
					float theX = itsPosition.x - itsMoveSpeed * Time.deltaTime;
					// Reaching x −37 ends the crossing and starts the climb out.
					if (theX <= -37f) {
						itsPhase = enumBomberPhase.EXIT1L;
					}
					itsPosition.x = theX;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.MOVER:
				{
					float theX = itsPosition.x + itsMoveSpeed * Time.deltaTime;
					if (37f <= theX) {
						itsPhase = enumBomberPhase.EXIT1R;
					}
					itsPosition.x = theX;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.DAMAGE:
				{
					// A damaged bomber sinks at 15% speed; DEAD and STANDBY have no case, so it
					// stays where it is.
					float theY = itsPosition.y - itsMoveSpeed * 0.15f * Time.deltaTime;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.EXIT1L:
				{
					float theDistance = itsMoveSpeed * 0.71f * Time.deltaTime;
					float theX = itsPosition.x - theDistance;
					float theY = itsPosition.y + theDistance;
					// Climbs diagonally until above y 50, then straight up in EXIT2.
					if (50f < theY) {
						itsPhase = enumBomberPhase.EXIT2;
					}
					itsPosition.x = theX;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.EXIT1R:
				{
					float theDistance = itsMoveSpeed * 0.71f * Time.deltaTime;
					float theX = itsPosition.x + theDistance;
					float theY = itsPosition.y + theDistance;
					if (50f < theY) {
						itsPhase = enumBomberPhase.EXIT2;
					}
					itsPosition.x = theX;
					itsPosition.y = theY;
					itsTransform.position = itsPosition;
				}
				break;
			case enumBomberPhase.EXIT2:
				{
					float theY = itsPosition.y + itsMoveSpeed * Time.deltaTime;
					if (70f <= theY) {
						itsEnemyController.Withdraw();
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
		// Row 2 is mirrored half the time, so its start side is random.
		if (theBeamPosition == 2) {
			// 2の時はランダムで左右を反転
			if (UnityEngine.Random.value < 0.5f) {
				theMinRange *= -1f;
				theMaxRange *= -1f;
			}
		}
		// For example, row 3 gives x between −40 and −35 at y 65.
		itsSortiePoint.x = UnityEngine.Random.Range(theMinRange, theMaxRange);
		itsTransform.position = itsSortiePoint;
	}

	private bool BombTest() {
		// それぞれでX座標見てOK出す感じに
		bool theOKFlag = false;
		switch (itsPhase) {
			case enumBomberPhase.MOVEL:
				// Approves only while moving left past the bomb point, counting each approval up
				// to five.
				if (itsBombCount < 5 && itsTransform.position.x < itsBombPoint) {
					theOKFlag = true;
					itsBombCount++;
				}
				break;
			case enumBomberPhase.MOVER:
				if (itsBombCount < 5 && itsBombPoint < itsTransform.position.x) {
					theOKFlag = true;
					itsBombCount++;
				}
				break;
		}
		return theOKFlag;
	}

	void InitializeEnemy() {
		// Resetting the sortie count restores the widest bomb-point spread.
		itsSortieCount = 0;
	}

	void WakeUp() {
		itsPosition = itsTransform.position;
		itsSortieCount++;
		itsPhase = enumBomberPhase.ENTER1;
	}

	void GoAway() {
		// 撤退がむずいのでEXIT不要
	}

	void Damage() {
		itsPhase = enumBomberPhase.DAMAGE;
	}

	void Dead() {
		itsPhase = enumBomberPhase.DEAD;
	}

	void Standby() {
		itsPhase = enumBomberPhase.STANDBY;
	}

	float GetScoreRate() {
		// A 1.05 factor applies only when no drop was approved this sortie.
		if (itsBombCount == 0) {
			// ボムを一発も落とさずクリア！
			return 1.05f;
		} else {
			return 1f;
		}
	}
}
