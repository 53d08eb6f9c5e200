/*
 * Flies a grenade in an arc. WakeUp captures its position, and the next Update lifts it 1.5 units,
 * sends it at 30 units/s toward the other side with a random upward speed of 7 to 10, and starts
 * the smoke. MOVE then applies gravity. Dead, Bomb and Standby stop the smoke and freeze it.
 */
using UnityEngine;

public class EnemyGrenadeController : MonoBehaviour
{
	private Transform itsTransform;
	private Vector3 itsPosition = Vector3.zero;
	private Vector3 itsSpeed = Vector3.zero;
	private ParticleSystem itsSmoke;

	private enumGrenadePhase itsPhase;
	private enum enumGrenadePhase {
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
		// A child named "Smoke" with a ParticleSystem must exist.
		itsSmoke = itsTransform.Find("Smoke").GetComponent<ParticleSystem>();
		itsPhase = enumGrenadePhase.STANDBY;
	}

	void Update() {
		switch (itsPhase) {
			case enumGrenadePhase.ENTER:
				{
					itsPosition.y = itsPosition.y + 1.5f;
					itsTransform.position = itsPosition;
					itsSpeed.x = itsPosition.x < 0 ? 30f : -30f;
					itsSpeed.y = UnityEngine.Random.Range(7f, 10f);
					itsSmoke.Play();
					itsPhase = enumGrenadePhase.MOVE;
				}
				break;
			case enumGrenadePhase.MOVE:
				{
					// Gravity is 15 units/s²; a start speed of 10 peaks after about 0.67 s.
					itsSpeed.y = itsSpeed.y - 15f * Time.deltaTime;
					itsPosition = itsPosition + itsSpeed * Time.deltaTime;
					itsTransform.position = itsPosition;
				}
				break;
		}
	}

	void WakeUp() {
		itsPosition = itsTransform.position;
		itsPhase = enumGrenadePhase.ENTER;
	}

	void GoAway() {
		// オートで消えることはない
	}

	void Damage() {
		// すぐ破壊されるのでダメージの状態は考慮しない
	}

	void Dead() {
		itsSmoke.Stop();
		itsPhase = enumGrenadePhase.DEAD;
	}

	void Bomb() {
		itsSmoke.Stop();
		itsPhase = enumGrenadePhase.BOMB;
	}

	void Standby() {
		itsSmoke.Stop();
		itsPhase = enumGrenadePhase.STANDBY;
	}
}
