/*
 * Runs a volume setting session driven by the gun motor. OpenSetting moves the motor to the slot
 * that matches the stored volume, then a coroutine polls the motor each frame and writes its
 * position back as the volume. A beam hit on any of the seven adjuster targets ends the session
 * and saves the setting. After a short wait it returns the motor to where it started and hands the
 * done callback from SetDelegate to that move.
 */
using UnityEngine;

public class AudioSetting : MonoBehaviour {

	[SerializeField]
	private GameObject itsAudioAdjuster;
	[SerializeField]
	private GunMotor itsGunMotor;
	[SerializeField]
	private NumberDisplay itsVolumeDisplay;

	private AudioVolumeManager itsAudioVolumeManager;
	private LoopAudio itsLoopAudio;
	private int itsStartPosition;
	private System.Action itsDoneSignal;

	private BeamAffecter[] itsBeamAffecter = new BeamAffecter[7];

	//====================================================================
	private void Awake() {

		Transform theParent = itsAudioAdjuster.transform;

		itsBeamAffecter[0] = theParent.Find("AudioAdjuster1").GetComponent<BeamAffecter>();
		itsBeamAffecter[1] = theParent.Find("AudioAdjuster2").GetComponent<BeamAffecter>();
		itsBeamAffecter[2] = theParent.Find("AudioAdjuster3").GetComponent<BeamAffecter>();
		itsBeamAffecter[3] = theParent.Find("AudioAdjuster4").GetComponent<BeamAffecter>();
		itsBeamAffecter[4] = theParent.Find("AudioAdjuster5").GetComponent<BeamAffecter>();
		itsBeamAffecter[5] = theParent.Find("AudioAdjuster6").GetComponent<BeamAffecter>();
		itsBeamAffecter[6] = theParent.Find("AudioAdjuster7").GetComponent<BeamAffecter>();

		for (int i = 0 ; i < 7 ; ++i) {

			itsBeamAffecter[i].SetDelegate(BeamHit, BeamAim);
		}

		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();

		itsVolumeDisplay.SetDigitSprites(GameSpriteProvider.GetDigit());
	}

	//====================================================================
	private void BeamHit(float theHitCount) {

		//---------------------------------------------
		StopAllCoroutines();

		// The StopAllCoroutines call just before this ends the endless polling loop of
		// SettingSequence1 and any pending close, so a second hit restarts the close wait instead
		// of running it twice.
		itsAudioVolumeManager.SavePrefs(); // 設定が終わった次点で保存しておく
		itsLoopAudio.StopAudio(0.5f);
		itsAudioAdjuster.SetActive(false);

		itsVolumeDisplay.gameObject.SetActive(false);
		GetComponent<PrefsImageAction>().HideImage();

		StartCoroutine(CloseSequence());
	}

	//====================================================================
	private System.Collections.IEnumerator CloseSequence() {

		yield return new WaitForSeconds(0.2f); // Wait

		// Returns the motor to the position recorded when the session opened.
		itsGunMotor.MovePosition(itsStartPosition, itsDoneSignal);
	}

	//====================================================================
	private void BeamAim() {
	}

	//--------------------------------------------------------------------
	//====================================================================
	public void OpenSetting() {

		itsAudioAdjuster.SetActive(true);

		itsStartPosition = itsGunMotor.GetPosition();
		// Volume positions are ten times motor positions, so a stored 73 gives 7.3 and rounds to
		// slot 7. Mathf.RoundToInt sends exact halves to the even integer, so 65 goes to 6 and 75
		// goes to 8.
		itsGunMotor.MovePosition(
			Mathf.RoundToInt(itsAudioVolumeManager.RefVolumePosition() / 10.0f),
			()=> {

				StartCoroutine(SettingSequence1());
			});
	}

	//====================================================================
	private System.Collections.IEnumerator SettingSequence1() {

		int theCurrentPosition = itsGunMotor.GetPosition();

		// 音量確認用オーディオとナンバーをON
		itsLoopAudio.PlayAudio(0.25f);
		itsVolumeDisplay.SetValue(theCurrentPosition);
		itsVolumeDisplay.gameObject.SetActive(true);

		// 画像をON
		GetComponent<PrefsImageAction>().ShowImage(1);

		while (true) {

			int theNextPosition = itsGunMotor.GetPosition();

			// キャリブレータの位置が変化したら所定の処理をする
			if (theCurrentPosition != theNextPosition) {

				// カレントポジションの差し替え
				theCurrentPosition = theNextPosition;

				// Each motor step is worth ten volume units, so slot 8 writes 80. The display
				// shows the motor slot, not the volume value.
				itsAudioVolumeManager.SetVolumePosition(theCurrentPosition * 10);
				itsVolumeDisplay.SetValue(theCurrentPosition);
			}

			yield return null;
		}
	}

	//====================================================================
	public void SetDelegate(System.Action theDoneSignal) {
		itsDoneSignal = theDoneSignal;
	}
}
