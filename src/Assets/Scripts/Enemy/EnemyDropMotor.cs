/*
 * Spins the object about Y at 360° per second, one turn a second, between WakeUp and Standby.
 */
using UnityEngine;

public class EnemyDropMotor : MonoBehaviour
{
	private Transform itsTransform;
	private Vector3 itsRotateSpeed = new Vector3(0, 360f, 0);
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
		itsActiveFlag = true;
	}

	void Standby() {
		itsActiveFlag = false;
	}
}
