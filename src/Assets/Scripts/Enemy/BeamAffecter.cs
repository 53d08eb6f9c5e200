/*
 * Collects beam contact during a frame and reports it once in LateUpdate. BeamHit adds scaled
 * frame time and BeamAim sets a flag; both are passed to the delegates from SetDelegate, which
 * must be set first, and then cleared.
 */
using System;
using UnityEngine;

public class BeamAffecter : MonoBehaviour
{
	private float itsHitCount = 0;
	private bool itsAimFlag = false;
	private Action<float> itsHitSignal;
	private Action itsAimSignal;

	void LateUpdate() {
		if (0 < itsHitCount) {
			itsHitSignal(itsHitCount);
			itsHitCount = 0;
		}
		if (itsAimFlag) {
			itsAimSignal();
			itsAimFlag = false;
		}
	}

	void OnDisable() {
		itsHitCount = 0;
		itsAimFlag = false;
	}

	public void BeamHit() {
		// Frame time is scaled by one of two factors, chosen by DateTimeUtil.CheckLuckyDay(false).
		itsHitCount += Time.deltaTime * (DateTimeUtil.CheckLuckyDay(false) ? 0.902f : 0.876f);
	}

	public void BeamAim() {
		itsAimFlag = true;
	}

	public void SetDelegate(Action<float> theHitSignal, Action theAimSignal) {
		itsHitSignal = theHitSignal;
		itsAimSignal = theAimSignal;
	}
}
