/*
 * Shows at most one of seven highlight marks, found as the children Highlight0 to Highlight6 and
 * given the shared highlight sprite in Start. A value of -1 means no mark is shown, and
 * SetHighlight accepts only 0 to 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHighlightAction : MonoBehaviour {

	private GameObject[] itsMarkObject = new GameObject[7];

	private int itsCurrentMark = -1;

	//====================================================================
	private void Start() {

		Sprite theSprite = GameSpriteProvider.GetHighlight();

		for (int i = 0 ; i < 7 ; ++i) {

			itsMarkObject[i] = transform.Find("Highlight" + i.ToString("D1")).gameObject;

			itsMarkObject[i].GetComponent<SpriteRenderer>().sprite = theSprite;
		}
	}

	//====================================================================
	public void SetHighlight(int theIndex) {

		// Calling again with the index already shown does nothing.
		if (theIndex != itsCurrentMark) {

			if (0 <= itsCurrentMark) {
				itsMarkObject[itsCurrentMark].SetActive(false);
			}

			itsCurrentMark = theIndex;
			itsMarkObject[itsCurrentMark].SetActive(true);
		}
	}

	//====================================================================
	public void ClearHighlight() {

		if (0 <= itsCurrentMark) {
			itsMarkObject[itsCurrentMark].SetActive(false);
		}

		itsCurrentMark = -1;
	}
}
