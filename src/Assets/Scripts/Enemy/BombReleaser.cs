/*
 * Keeps a pool of bombs cloned from one base bomb and drops them in round-robin order while
 * active. Setup must run before WakeUp, since the release loop reads the array, count, interval
 * and test it stores.
 */
using System;
using System.Collections;
using UnityEngine;

public class BombReleaser : MonoBehaviour
{
	[SerializeField] private GameObject itsBaseBomb = default;

	private Transform itsTransform;
	private BombController[] itsBombController;
	private int itsBombCount;
	private float itsBombInterval;
	private bool itsActiveFlag = false;
	private Func<bool> itsBombTest;

	void Awake() {
		itsTransform = transform;
	}

	void WakeUp() {
		itsActiveFlag = true;
		// Stopping earlier coroutines keeps a repeated WakeUp from running two release loops at
		// once.
		StopAllCoroutines();
		StartCoroutine(ReleaseSequence());
	}

	private IEnumerator ReleaseSequence() {
		// The index wraps from the last slot to 0; with a count of 5 it runs 0,1,2,3,4,0.
		int theBombBorder = itsBombCount - 1;
		int theIndex = 0;
		while (itsActiveFlag) {
			if (itsBombTest()) {
				// A bomb that is still busy is skipped for one frame and the index moves on, so
				// one busy bomb does not block the rest.
				if (itsBombController[theIndex].RefBusy()) {
					yield return null;
				} else {
					itsBombController[theIndex].Sortie(itsTransform.position);
					yield return new WaitForSeconds(itsBombInterval);
				}
				theIndex = theIndex < theBombBorder ? theIndex + 1 : 0;
			} else {
				// While the test refuses, it is polled again every 0.1 s.
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	void Damage() {
		// Clearing the flag ends the loop at its next check, after any current wait ends.
		itsActiveFlag = false;
	}

	void Standby() {
		itsActiveFlag = false;
	}

	public void Setup(int theBombCount, float theBombInterval, Func<bool> theBombTest) {
		itsBombCount = theBombCount;
		itsBombInterval = theBombInterval;
		itsBombTest = theBombTest;
		string theBaseName = itsBaseBomb.name;
		itsBombController = new BombController[itsBombCount];
		// The base bomb becomes slot 1, so with a count of 5 the names run base01 to base05; the
		// count must be at least 1.
		itsBaseBomb.name = theBaseName + "01";
		itsBombController[0] = itsBaseBomb.GetComponent<BombController>();
		if (1 < itsBombCount) {
			Transform theParent = itsBaseBomb.transform.parent;
			GameObject theClone;
			for (int i=1; i<itsBombCount; ++i) {
				theClone = Instantiate(itsBaseBomb, theParent);
				theClone.name = theBaseName + (i + 1).ToString("D2");
				itsBombController[i] = theClone.GetComponent<BombController>();
			}
		}
	}
}
