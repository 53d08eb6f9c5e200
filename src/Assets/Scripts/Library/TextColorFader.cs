/*
 * Fades the alpha of a Text component on the same GameObject in or out over a given time, or
 * switches it at once with CutIn and CutOut. The RGB part of the text colour is captured in Awake
 * and reused for every alpha change. The Text is enabled at the start of a fade in and disabled at
 * the end of a fade out. FadeIn and FadeOut each stop the opposite coroutine and replace the
 * stored duration and completion callback, so the callback of a fade stopped this way is never
 * called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキストのフェードイン／フェードアウト
/// </summary>
public class TextColorFader : MonoBehaviour
{
    private Text itsText;
    private float itsFadeTime;
    private Color itsColor;
    private System.Action itsDoneSignal;

    void Awake()
    {
        this.itsText = gameObject.GetComponent<Text>();
        // Colour changes made to the Text after this point are overwritten by later fades.
        this.itsColor = this.itsText.color;
    }

    public void FadeIn(float theFadeTime, System.Action theDoneSignal)
    {
        this.itsFadeTime = theFadeTime;
        this.itsDoneSignal = theDoneSignal;
        this.itsColor.a = 0;
        this.itsText.color = this.itsColor;
        this.itsText.enabled = true;
        this.StopCoroutine("FadeOutSequence");
        this.StartCoroutine("FadeInSequence");
    }

    IEnumerator FadeInSequence()
    {
        float theAlpha = 0f;
        while (theAlpha < 1f)
        {
            // Alpha rises by frame time over fade time: 0.5 s at 60 frames per second adds about
            // 0.033 per frame, about 30 frames. A fade time of zero makes the step infinite, so
            // the fade finishes on the first frame.
            theAlpha += Time.deltaTime / this.itsFadeTime;
            if(theAlpha<1f)
            { 
                this.itsColor.a = theAlpha;
                this.itsText.color = this.itsColor;
            }
            else
            { 
                this.itsColor.a = 1f;
                this.itsText.color = this.itsColor;
            }
            yield return null;
        }
        // Called on the frame after alpha reaches 1, because the loop yields once more before its
        // check.
        this.itsDoneSignal?.Invoke();
    }

    public void FadeOut(float theFadeTime, System.Action theDoneSignal)
    {
        this.itsFadeTime = theFadeTime;
        this.itsDoneSignal = theDoneSignal;
        this.itsColor.a = 1f;
        this.itsText.color = this.itsColor;
        this.StopCoroutine("FadeInSequence");
        this.StartCoroutine("FadeOutSequence");
    }

    IEnumerator FadeOutSequence()
    {
        float theAlpha = 1f;
        while (0f < theAlpha)
        {
            theAlpha -= Time.deltaTime / this.itsFadeTime;
            if(0f < theAlpha)
            { 
                this.itsColor.a = theAlpha;
                this.itsText.color = this.itsColor;
            }
            else
            { 
                this.itsColor.a = 0f;
                this.itsText.color = this.itsColor;
                // The Text is left disabled, so a later FadeIn or CutIn has to enable it again.
                this.itsText.enabled = false;
            }
            yield return null;
        }
        this.itsDoneSignal?.Invoke();
    }

    /// <summary>
    /// Running fades are not stopped here, so a fade in progress keeps writing alpha on later
    /// frames.
    /// </summary>
    public void CutIn()
    {
        this.itsColor.a = 1f;
        this.itsText.color = this.itsColor;
        this.itsText.enabled = true;
    }

    public void CutOut()
    {
        this.itsColor.a = 0;
        this.itsText.color = this.itsColor;
        this.itsText.enabled = false;
    }
}
