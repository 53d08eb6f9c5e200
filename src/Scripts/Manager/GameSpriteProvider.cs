/*
 * Slices one base texture into sprites once in Awake and keeps them in static fields, so other
 * components read them through static getters without holding a reference to this object. The
 * getters return whatever the fields hold at the time of the call. The digit and load-mark arrays
 * are allocated up front and filled in place, so the array objects returned are the same ones
 * Awake fills.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour {

	[SerializeField]
	private Texture2D itsBaseTexture;

	private static Sprite[] itsDigitSprites = new Sprite[12];
	private static Sprite itsEscSprite;
	private static Sprite itsEndSprite;
	private static Sprite itsHighlightSprite;
	private static Sprite itsAudioSprite;
	private static Sprite itsRecordLabelSprite;
	private static Sprite itsWatermarkSprite;
	private static Sprite[] itsLoadMarkSprites = new Sprite[4];
	private static Sprite itsPlaneSprite;

	//====================================================================
	private void Awake() {

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		// These are pixels-per-unit values: sprites made with 20 appear ten times larger in world
		// units than sprites made with 200.
		float thePixelSize = 20.0f;
		float thePixelSize2 = 200.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Vector4 theBorder = new Vector4(12.0f, 12.0f, 12.0f, 12.0f);

		// 数字スプライトを生成する
		for (int i = 0 ; i < 12 ; ++i) {

			// Cells are 40 pixels wide on a 42-pixel stride, which leaves a two-pixel gap; cell 3
			// spans x 127 to 167.
			Rect theRect = new Rect(1 + i * 42, 2, 40, 60);

			itsDigitSprites[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize2, theExtrude, theMeshType);
		}

		itsEscSprite = Sprite.Create(itsBaseTexture, new Rect(642, 242, 380, 60), thePivot, thePixelSize, theExtrude, theMeshType);
		itsEndSprite = Sprite.Create(itsBaseTexture, new Rect(642, 82, 380, 156), thePivot, thePixelSize, theExtrude, theMeshType);
		itsHighlightSprite = Sprite.Create(itsBaseTexture, new Rect(930, 418, 92, 92), thePivot, thePixelSize, theExtrude, theMeshType);
		itsAudioSprite = Sprite.Create(itsBaseTexture, new Rect(0, 64, 640, 448), thePivot, thePixelSize, theExtrude, theMeshType);
		itsRecordLabelSprite = Sprite.Create(itsBaseTexture, new Rect(642, 450, 284, 60), thePivot, thePixelSize2, theExtrude, theMeshType);
		itsWatermarkSprite = Sprite.Create(itsBaseTexture, new Rect(641, 2, 350, 84), thePivot, thePixelSize, theExtrude, theMeshType);

		for (int i = 0 ; i < 4 ; ++i) {

			// Load marks stack upward in 16-pixel steps with a height of 14 pixels, so mark 2
			// starts at y 385.
			Rect theRect = new Rect(977, 353 + i * 16, 46, 14);

			itsLoadMarkSprites[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize2, theExtrude, theMeshType);
		}

		// Only this sprite gets a 12-pixel border on every side, which lets a sliced Image stretch
		// its middle while keeping its edges.
		itsPlaneSprite = Sprite.Create(itsBaseTexture, new Rect(994, 2, 28, 28), thePivot, thePixelSize2, theExtrude, theMeshType, theBorder);
	}

	//====================================================================
	public static Sprite[] GetDigit() {
		return itsDigitSprites;
	}

	public static Sprite GetEsc() {
		return itsEscSprite;
	}

	public static Sprite GetEnd() {
		return itsEndSprite;
	}

	public static Sprite GetHighlight() {
		return itsHighlightSprite;
	}

	public static Sprite GetAudio() {
		return itsAudioSprite;
	}

	public static Sprite GetRecordLabel() {
		return itsRecordLabelSprite;
	}

	public static Sprite GetWatermark() {
		return itsWatermarkSprite;
	}

	public static Sprite[] GetLoadMark() {
		return itsLoadMarkSprites;
	}

	public static Sprite GetPlane() {
		return itsPlaneSprite;
	}
}
