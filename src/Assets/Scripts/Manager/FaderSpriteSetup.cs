/*
 * On Awake, sets the Image sprite to the plane sprite, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaderSpriteSetup : MonoBehaviour {

	private void Awake() {

		GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();

		Destroy(this);
	}
}
