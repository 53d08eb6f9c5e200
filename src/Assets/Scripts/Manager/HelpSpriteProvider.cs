/*
 * Cuts help, guide and note sprites from one atlas texture and serves them through static getters.
 * Each getter builds its array on first request through the instance stored in Awake, so an
 * instance must have awoken before any getter is called. Whichever Make method runs first turns
 * the serialized alpha texture into a shared white texture, and the later ones reuse it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSpriteProvider : MonoBehaviour {

	[SerializeField]
	private Texture2D itsAlphaTexture;

	/// <summary>
	/// Static and shared by all three Make methods, so it is built at most once.
	/// </summary>
	private static Texture2D itsBaseTexture;
	private static HelpSpriteProvider itsInstance;

	private static Sprite[] itsHelpSprite;
	private static Sprite[] itsGuideSprite;
	private static Sprite[] itsNoteSprite;

	//====================================================================
	private void Awake() {
		
		itsInstance = this;
	}

	//====================================================================
	public static Sprite[] GetHelpSprite() {

		// Lazy build: later calls return the same array without cutting new sprites.
		if (null == itsHelpSprite) {
			itsInstance.MakeHelpSprites();
		}

		return itsHelpSprite;
	}

	//====================================================================
	public static Sprite[] GetGuideSprite() {

		if (null == itsGuideSprite) {
			itsInstance.MakeGuideSprites();
		}

		return itsGuideSprite;
	}

	//====================================================================
	public static Sprite[] GetNoteSprite() {

		if (null == itsNoteSprite) {
			itsInstance.MakeNoteSprites();
		}

		return itsNoteSprite;
	}

	//====================================================================
	private void MakeHelpSprites() {

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelSize = 100.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		// Tiles are 680x340 with a 2-pixel gap, giving a column stride of 682.
		Rect theRect = new Rect(1, 343, 680, 340);

		// Only the first Make call converts the alpha texture; clearing the serialized reference
		// afterwards leaves later calls relying on itsBaseTexture.
		if (null == itsBaseTexture) {

			itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
			itsAlphaTexture = null;
		}

		itsHelpSprite = new Sprite[4];

		// Index 3 is the tile at y 343; indices 0 to 2 come from the row at y 1.
		itsHelpSprite[3] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);

		theRect.y = 1;

		for (int i = 0 ; i < 3 ; ++i) {

			// Gives x = 1, 683, 1365 for i = 0, 1, 2.
			theRect.x = 1 + 682 * i;

			itsHelpSprite[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
		}
	}

	//====================================================================
	private void MakeGuideSprites() {

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelSize = 100.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		// Guide tiles form the row at y 683, using the same 682 column stride.
		Rect theRect = new Rect(1, 683, 680, 340);

		if (null == itsBaseTexture) {

			itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
			itsAlphaTexture = null;
		}

		itsGuideSprite = new Sprite[3];

		for (int i = 0 ; i < 3 ; ++i) {

			theRect.x = 1 + 682 * i;

			itsGuideSprite[i] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
		}
	}

	//====================================================================
	private void MakeNoteSprites() {

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelSize = 100.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Rect theRect = new Rect(683, 343, 680, 340);

		if (null == itsBaseTexture) {

			itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
			itsAlphaTexture = null;
		}

		itsNoteSprite = new Sprite[2];

		itsNoteSprite[0] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
		// The second note tile sits one stride right of the first, at x 1365 on the y 343 row.
		theRect.x = 1365;
		itsNoteSprite[1] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
	}
}
