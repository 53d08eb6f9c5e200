/*
 * Shows one menu caption image, picked from 24 text sprites cut from an atlas. Awake slices the
 * sprites, finds the MenuInfo child and shows WELCOME after one second. GameQuit shows BYE after
 * 0.2 seconds, and SetInfo maps a menu position through itsInfoMap to a sprite or hides the
 * caption.
 */
using UnityEngine;

public class MenuInfoManager : MonoBehaviour {

	[SerializeField]
	private Texture2D itsAlphaTexture;

	private Texture2D itsBaseTexture;
	/// <summary>
	/// Indices 0 to 11 are the light column and 12 to 23 the dark column of the same rows, so 22
	/// and 23 are dark rows 10 and 11.
	/// </summary>
	private Sprite[] itsSprite = new Sprite[24];
	private GameObject itsInfoObject;
	private UnityEngine.UI.Image itsInfoImage;

	// メニューの並びとテキスト画像の対応表 24*24画像に埋め込む
	private readonly int[] itsInfoMap = new int[]{
		0, 1, 2, 3, 4, 5, 6, 21, 21, 21,
		8, 9, 10, 11, 21, 21, 21, 21, 21, 7,
		0, 0, 21, 21, 21, 21, 21, 21, 21, 7,
		12, 13, 14, 15, 16, 17, 21, 21, 21, 7,
		19, 20, 18, 21, 21, 21, 21, 21, 21, 7
	};

	//====================================================================
	private void Awake() {

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelSize = 80.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Rect theRect = new Rect(1, 1, 254, 40);

		itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
		itsAlphaTexture = null;

		for (int i = 0 ; i < 12 ; ++i) {

			// Rows are 40 pixels tall with a 2-pixel gap, so row i starts at y = 1 + 42i; i = 11
			// gives 463.
			theRect.y = 1 + i * 42;

			// ライトテキスト
			theRect.x = 1;
			itsSprite[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);

			// ダークテキスト
			theRect.x = 257;
			itsSprite[i + 12] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
		}

		// Find returns null when no child is named MenuInfo, and the next line then throws.
		Transform theChild = transform.Find("MenuInfo");

		itsInfoObject = theChild.gameObject;
		itsInfoImage = theChild.GetComponent<UnityEngine.UI.Image>();

		StartCoroutine(WelcomeSequence());
	}

	//====================================================================
	private System.Collections.IEnumerator WelcomeSequence() {

		yield return new WaitForSeconds(1.0f);

		itsInfoImage.sprite = itsSprite[22]; // WELCOME
		itsInfoObject.SetActive(true);
	}

	//====================================================================
	public void GameQuit() {

		StartCoroutine(ByeSequence());
	}

	//====================================================================
	private System.Collections.IEnumerator ByeSequence() {

		yield return new WaitForSeconds(0.2f);

		itsInfoImage.sprite = itsSprite[23]; // BYE
		itsInfoObject.SetActive(true);
	}

	//====================================================================
	public void SetInfo(int theIndex) {

		// Any negative index hides the caption; other indices must be below 50, the map's length.
		if (0 > theIndex) {
			itsInfoObject.SetActive(false);
			return;
		}

		// Example: SetInfo(19) reads itsInfoMap[19] = 7 and shows sprite 7.
		itsInfoImage.sprite = itsSprite[itsInfoMap[theIndex]];
		itsInfoObject.SetActive(true);
	}
}
