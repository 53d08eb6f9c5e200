/*
 * Moves an object straight down in phases: it idles until WakeUp, then falls with rising speed
 * until that speed passes itsMoveSpeed, then falls at a steady speed. Update moves the object only
 * in ENTER and MOVE, so Dead, Bomb and Standby stop it.
 */
using UnityEngine;

public class EnemyDropController : MonoBehaviour
{
	private Transform itsTransform;
	private Vector3 itsPosition = Vector3.zero;
	private readonly float itsMoveSpeed = 20f;
	private float itsEnterSpeed;

	private enumDropPhase itsPhase;
	private enum enumDropPhase {
		INIT,
		STANDBY,
		ENTER,
		MOVE,
		DEAD,
		BOMB
	}

	void Awake() {
		itsTransform = transform;
	}

	void Start() {
		itsPhase = enumDropPhase.STANDBY;
	}

	void Update() {
		switch (itsPhase) {
			case enumDropPhase.ENTER:
				{
					itsPosition.y = itsPosition.y - itsEnterSpeed * Time.deltaTime;
					itsTransform.position = itsPosition;
					// Speed starts at 6 and gains 14 per second, so it passes 20 after about one
					// second.
					itsEnterSpeed += itsMoveSpeed * 0.7f * Time.deltaTime;
					if (itsMoveSpeed < itsEnterSpeed) {
						itsPhase = enumDropPhase.MOVE;
					}
				}
				break;
			case enumDropPhase.MOVE:
				{
					itsPosition.y = itsPosition.y - itsMoveSpeed * Time.deltaTime;
					itsTransform.position = itsPosition;
				}
				break;
		}
	}

	void WakeUp() {
		// Falling starts from the current position, and from then on Update overwrites any other
		// change to the position.
		itsPosition = itsTransform.position;
		itsEnterSpeed = itsMoveSpeed * 0.3f;
		itsPhase = enumDropPhase.ENTER;
	}

	void GoAway() {
		// オートで消えることはない
	}

	void Damage() {
		// すぐ破壊される、ダメージ状態はない
	}

	void Dead() {
		itsPhase = enumDropPhase.DEAD;
	}

	void Bomb() {
		itsPhase = enumDropPhase.BOMB;
	}

	void Standby() {
		itsPhase = enumDropPhase.STANDBY;
	}
}
