/*
 * Builds left and right menu guide sprites from the two halves of a whitened texture and fades
 * them in on request. When dismissed, it fades them out and then destroys both guide objects and
 * this component. A phase value orders the steps, so a guide that is still fading in finishes
 * before its fade-out starts, and nothing can be shown again once destruction is requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGuideAction : MonoBehaviour {

	[SerializeField]
	private Texture2D itsAlphaTexture;

	private ImageSpriteFader itsFaderR;
	private ImageSpriteFader itsFaderL;
	private readonly float itsFadeInTime = 0.2f;
	private readonly float itsFadeOutTime = 0.3f;

	private enum enumMenuGuidePhase {
		INIT,
		READY,
		SHOW,
		OPEN,
		DESTROY,
		OUT
	}

	private enumMenuGuidePhase itsPhase;

	//====================================================================
	private void Awake() {

		Texture2D theBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelSize = 200.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		// Sprite.Create rects use pixel coordinates that start at the texture's bottom-left
		// corner. The right guide therefore takes the upper 512×256 half and the left guide takes
		// the lower half.
		Rect theRect;

		// 画像右
		theRect = new Rect(0, 256, 512, 256);
		
		// 左右は別スプライトで対応する
		Sprite theMenuGuideR = Sprite.Create(theBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);
		
		// 画像左
		theRect = new Rect(0, 0, 512, 256);
		
		// 左右は別スプライトで対応する
		Sprite theMenuGuideL = Sprite.Create(theBaseTexture, theRect, thePivot, thePixelSize, theExtrude, theMeshType);

		// スプライトをアタッチする
		Transform theChildR = transform.Find("MenuGuideR");
		Transform theChildL = transform.Find("MenuGuideL");

		theChildR.GetComponent<Image>().sprite = theMenuGuideR;
		theChildL.GetComponent<Image>().sprite = theMenuGuideL;

		// 表示/消去アニメを作る
		itsFaderR = theChildR.GetComponent<ImageSpriteFader>();
		itsFaderL = theChildL.GetComponent<ImageSpriteFader>();

		itsPhase = enumMenuGuidePhase.READY;

		itsAlphaTexture = null;
	}

	//====================================================================
	public void ShowMenuGuide() {

		if (itsPhase == enumMenuGuidePhase.READY) {

			itsFaderR.FadeIn(itsFadeInTime, ShowMenuGuideDone);
			itsFaderL.FadeIn(itsFadeInTime, ShowMenuGuideDone);

			itsPhase = enumMenuGuidePhase.SHOW;
		}
	}

	//====================================================================
	private void ShowMenuGuideDone() {

		// Each fader calls back, so this method runs twice. The first call moves SHOW to OPEN, and
		// the second finds OPEN and does nothing. If a destroy arrived during the fade-in, the
		// phase is DESTROY and the fade-out starts here instead.
		if (itsPhase == enumMenuGuidePhase.SHOW) itsPhase = enumMenuGuidePhase.OPEN;

		else if (itsPhase == enumMenuGuidePhase.DESTROY) {

			itsFaderR.FadeOut(itsFadeOutTime, DestroyMenuGuideDone);
			itsFaderL.FadeOut(itsFadeOutTime, DestroyMenuGuideDone);
		}
	}

	//====================================================================
	public void DestroyMenuGuide() {

		if (itsPhase == enumMenuGuidePhase.OPEN) {

			itsFaderR.FadeOut(itsFadeOutTime, DestroyMenuGuideDone);
			itsFaderL.FadeOut(itsFadeOutTime, DestroyMenuGuideDone);
		}

		// The phase is set even when nothing is showing, so a destroy from READY blocks any later
		// ShowMenuGuide without fading anything.
		itsPhase = enumMenuGuidePhase.DESTROY;
	}

	//====================================================================
	private void DestroyMenuGuideDone() {

		itsPhase = enumMenuGuidePhase.OUT;

		// 自爆
		Destroy(itsFaderR.gameObject);
		Destroy(itsFaderL.gameObject);
		Destroy(this);
	}
}
