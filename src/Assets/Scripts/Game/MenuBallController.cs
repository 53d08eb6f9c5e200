/*
 * Turns beam hits and mouse clicks on a menu ball into a hit callback that carries the ball's menu
 * index. It also swaps the ball between two materials while a beam aims at it. Aiming is latched
 * once per frame: BeamAim sets a flag that Update consumes, so the aimed material stays only while
 * aim calls keep arriving.
 */
using UnityEngine;

public class MenuBallController : MonoBehaviour {

	[SerializeField]
	private int itsMenuIndex;
	[SerializeField]
	private Material itsMaterialN;
	[SerializeField]
	private Material itsMaterialS;

	private MeshRenderer itsRenderer;
	private bool itsAimFlag;
	private bool itsCurrentAim;

	private System.Action<int> itsHitSignal;
	private System.Action<int> itsAimSignal;

	//====================================================================
	private void Awake() {

		itsRenderer = GetComponent<MeshRenderer>();

		GetComponent<BeamAffecter>().SetDelegate(BeamHit, BeamAim);
		GetComponent<MouseClickReceiver>().SetDelegate(MouseClicked, null, null, null);
	}

	//====================================================================
	private void Update() {

		// Clearing the flag after use means a frame with no new BeamAim call falls through to the
		// branch below and restores the normal material.
		if (itsAimFlag) {
			
			if (!itsCurrentAim) {
				itsCurrentAim = true;
				itsRenderer.material = itsMaterialS;
			}

			itsAimFlag = false;
		}

		else if (itsCurrentAim) {

			itsCurrentAim = false;
			itsRenderer.material = itsMaterialN;
		}
	}

	//====================================================================
	private void OnDisable() {

		// Reset on disable so that a re-enabled ball comes back with its normal material instead
		// of a stale aimed look.
		itsAimFlag = false;

		if (itsCurrentAim) {

			itsCurrentAim = false;
			itsRenderer.material = itsMaterialN;
		}
	}

	//====================================================================
	private void BeamHit(float theBeamCount) {

		itsHitSignal(itsMenuIndex);
	}

	//====================================================================
	private void BeamAim() {

		itsAimFlag = true;
		itsAimSignal(itsMenuIndex);
	}

	//====================================================================
	private void MouseClicked(int theButton) {

		// Both delegates are called without a check, so SetDelegate must be called before any beam
		// or click reaches the ball.
		itsHitSignal(itsMenuIndex);
	}

	//--------------------------------------------------------------------
	//====================================================================
	public void SetDelegate(System.Action<int> theHitSignal, System.Action<int> theAimSignal) {

		itsHitSignal = theHitSignal;
		itsAimSignal = theAimSignal;
	}
}
