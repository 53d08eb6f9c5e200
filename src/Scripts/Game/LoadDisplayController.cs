/*
 * Toggles an on-screen load indicator with the Load button, ignoring the press while void is held.
 * While the indicator is shown, it draws the sprite that matches the frame rate monitor's status.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadDisplayController : MonoBehaviour {

	[SerializeField]
	private FrameRateMonitor itsFrameRateMonitor;

	private Image itsDisplayImage;
	private Sprite[] itsSprite;
	private int itsLoadIndex = -1;
	private bool itsActiveFlag;

	//====================================================================
	private void Awake() {

		itsDisplayImage = GetComponent<Image>();
		itsSprite = GameSpriteProvider.GetLoadMark();
	}

	//====================================================================
	private void Update() {

		if (!Input.GetButton("void") && Input.GetButtonDown("Load")) {

			itsActiveFlag = !itsActiveFlag;
			itsDisplayImage.enabled = itsActiveFlag;
		}

		if (itsActiveFlag) {

			int theIndex = itsFrameRateMonitor.GetStatus();

			// Starting at -1 forces a sprite assignment on the first shown frame. The status must
			// stay within 0 to 3 to index the four sprites.
			if (theIndex != itsLoadIndex) {
				itsLoadIndex = theIndex;
				itsDisplayImage.sprite = itsSprite[itsLoadIndex];
			}
		}
	}
}
