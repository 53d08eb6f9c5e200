/*
 * Shows one page of help artwork on a child image and keeps a menu highlight mark in step with the
 * page. The image object and sprite list are fetched the first time the help is activated, so
 * SetActive(true) must run before SetPage.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpAction : MonoBehaviour {

	[SerializeField]
	private MenuHighlightAction itsMenuHighlight;

	private GameObject itsImageObject;
	private Sprite[] itsSprites;
	private int itsCurrentPage;

	//====================================================================
	public void SetActive(bool theValue) {

		if (theValue) {

			// 画像は使い勝手を優先して遅延生成
			if (!itsImageObject) {

				itsImageObject = transform.Find("HelpImage").gameObject;
				itsSprites = HelpSpriteProvider.GetHelpSprite();

				itsImageObject.GetComponent<Image>().sprite = itsSprites[itsCurrentPage];
			}

			itsImageObject.SetActive(true);
			// The highlight index is the page plus two, so page 0 lights mark 2 and pages 0 to 4
			// map onto the seven marks.
			itsMenuHighlight.SetHighlight(itsCurrentPage + 2);
		}
		else {
			itsImageObject.SetActive(false);
		}
	}

	//====================================================================
	public void SetPage(int thePage) {

		if (thePage != itsCurrentPage) {

			itsCurrentPage = thePage;
			itsImageObject.GetComponent<Image>().sprite = itsSprites[itsCurrentPage];
		}

		itsMenuHighlight.SetHighlight(itsCurrentPage + 2);
	}
}
