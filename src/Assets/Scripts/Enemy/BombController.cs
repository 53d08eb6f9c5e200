/*
 * Runs one pooled bomb. Awake records the scene placement as its standby spot and wires the child
 * life, explosion and bomb callbacks. Sortie marks it busy, moves it and broadcasts WakeUp. When
 * the explosion or bomb finishes, Standby is broadcast and busy is cleared, so BombReleaser can
 * reuse it.
 */
using System.Collections;
using UnityEngine;

public class BombController : MonoBehaviour
{
	[SerializeField] private int itsScore = 1;

	private Transform itsTransform;
	private Vector3 itsStandbyPosition;
	private bool itsBusyFlag = false;

	void Awake() {
		itsTransform = transform;
		itsStandbyPosition = itsTransform.position;
		GetComponentInChildren<EnemyLifeController>().SetDelegate(LifeDamage);
		GetComponentInChildren<EnemyExplosion>().SetDelegate(ExplosionDone);
		GetComponentInChildren<EnemyBomb>().SetDelegate(BombTrigger, BombDone);
	}

	public void Sortie(Vector3 thePosition) {
		itsBusyFlag = true;
		itsTransform.position = thePosition;
		BroadcastMessage("WakeUp");
	}

	private void LifeDamage(int theLevel) {
		// Level 1 means damaged but alive; any other level kills the bomb, adds itsScore and parks
		// it at standby.
		if (theLevel == 1) {
			BroadcastMessage("Damage");
		} else {
			BroadcastMessage("Dead");
			StartCoroutine(DeadSequence());
			ScoreManager.AddScore(itsScore);
		}
	}

	private IEnumerator DeadSequence() {
		// The move back to standby waits one frame, after the Dead broadcast has been sent at the
		// current position.
		yield return null;
		itsTransform.position = itsStandbyPosition;
	}

	private void ExplosionDone() {
		BroadcastMessage("Standby");
		itsBusyFlag = false;
	}

	private void BombTrigger() {
		BroadcastMessage("Bomb");
		StartCoroutine(BombSequence());
	}

	private IEnumerator BombSequence() {
		// Like DeadSequence, the move back to standby waits one frame after the Bomb broadcast.
		yield return null;
		itsTransform.position = itsStandbyPosition;
	}

	private void BombDone() {
		BroadcastMessage("Standby");
		itsBusyFlag = false;
	}

	public bool RefBusy() {
		return itsBusyFlag;
	}
}
