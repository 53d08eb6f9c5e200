/*
 * Plays game sounds through static methods. Awake stores the instance and its AudioSource in
 * static fields, so the Play methods work only after an object with this component has awoken.
 * Each method plays its inspector clip one-shot at its inspector volume. Bomb and explosion also
 * multiply by a caller's rate, and the countdown methods pick a clip by narrator type.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {
	[SerializeField] private AudioClip itsBeamClip = default;
	[SerializeField] private float itsBeamVolume = 0;
	[SerializeField] private AudioClip itsWalkerClip = default;
	[SerializeField] private float itsWalkerVolume = 0;
	[SerializeField] private AudioClip itsBombClip = default;
	[SerializeField] private float itsBombVolume = 0;
	[SerializeField] private AudioClip itsExplosionClip = default;
	[SerializeField] private float itsExplosionVolume = 0;
	[SerializeField] private AudioClip itsEndClip = default;
	[SerializeField] private float itsEndVolume = 0;
	[SerializeField] private AudioClip itsOpeningClip = default;
	[SerializeField] private float itsOpeningVolume = 0;
	[SerializeField] private AudioClip itsStopClip = default;
	[SerializeField] private float itsStopVolume = 0;
	[SerializeField] private AudioClip[] itsCount2mClip = default;
	[SerializeField] private float itsCount2mVolume = 0;
	[SerializeField] private AudioClip[] itsCount1mClip = default;
	[SerializeField] private float itsCount1mVolume = 0;
	[SerializeField] private AudioClip[] itsCount10sClip = default;
	[SerializeField] private float itsCount10sVolume = 0;

	/// <summary>
	/// The same index selects from all three countdown arrays, so each array needs an entry at this
	/// index.
	/// </summary>
	private int itsNarratorType = 0;
	private static AudioClipPlayer itsPlayerInstance;
	private static AudioSource itsAudio;

	void Awake() {
		// A later instance's Awake replaces these statics, so clips and volumes come from the last
		// instance to wake.
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource>();
	}

	public void SetNarratorType(int theValue) {
		// Used unchecked as an array index, so only values valid for every countdown array work.
		itsNarratorType = theValue;
	}

	public static void PlayBeam() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsBeamClip, itsPlayerInstance.itsBeamVolume);
	}

	public static void PlayWalker() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsWalkerClip, itsPlayerInstance.itsWalkerVolume);
	}

	public static void PlayBomb(float theVolumeRate) {
		// For example, a bomb volume of 0.8 with a rate of 0.5 plays at 0.4.
		itsAudio.PlayOneShot(itsPlayerInstance.itsBombClip, itsPlayerInstance.itsBombVolume * theVolumeRate);
	}

	public static void PlayExplosion(float theVolumeRate) {
		itsAudio.PlayOneShot(itsPlayerInstance.itsExplosionClip, itsPlayerInstance.itsExplosionVolume * theVolumeRate);
	}

	public static void PlayEnd() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsEndClip, itsPlayerInstance.itsEndVolume);
	}

	public static void PlayOpening() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsOpeningClip, itsPlayerInstance.itsOpeningVolume);
	}

	public static void PlayStop() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsStopClip, itsPlayerInstance.itsStopVolume);
	}

	public static void PlayCount2m() {
		// A narrator type of 1 plays the second clip of the array.
		itsAudio.PlayOneShot(itsPlayerInstance.itsCount2mClip[itsPlayerInstance.itsNarratorType], itsPlayerInstance.itsCount2mVolume);
	}

	public static void PlayCount1m() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsCount1mClip[itsPlayerInstance.itsNarratorType], itsPlayerInstance.itsCount1mVolume);
	}

	public static void PlayCount10s() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsCount10sClip[itsPlayerInstance.itsNarratorType], itsPlayerInstance.itsCount10sVolume);
	}
}
