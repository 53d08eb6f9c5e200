/*
 * Spins the object about Y at 90° per second while awake. Damage slows it to 30°, WakeUp restores
 * 90° and Standby stops it.
 */
using UnityEngine;

public class EnemyScoutMotor : MonoBehaviour
{
	private Transform itsTransform;
	private Vector3 itsRotateSpeed = new Vector3(0, 90, 0);
	private bool itsActiveFlag = false;

	void Awake() {
		itsTransform = transform;
	}

	void Update() {
		if (itsActiveFlag) {
			itsTransform.Rotate(itsRotateSpeed * Time.deltaTime);
		}
	}

	void WakeUp() {
		itsRotateSpeed.y = 90f;
		itsActiveFlag = true;
	}

	void Damage() {
		itsRotateSpeed.y = 30f;
	}

	void Standby() {
		itsActiveFlag = false;
	}
}
