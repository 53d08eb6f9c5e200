/*
 * Fades the Image on its own GameObject in or out over a given time, changing only its alpha. The
 * coroutines are started and stopped by name, so starting one direction cancels a running fade the
 * other way. CutIn and CutOut set the end states at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageSpriteFader : MonoBehaviour
{
    private UnityEngine.UI.Image   itsImage;
    private float               itsFadeTime;
    private Color               itsColor;
    private Action              itsDoneSignal;

    private void Awake()
    {
        itsImage = gameObject.GetComponent<UnityEngine.UI.Image>();
        // The RGB read here is reused by every fade; later calls change only alpha.
        itsColor = itsImage.color;
    }

// フェードイン
    public void FadeIn(float theFadeTime, Action theDoneSignal)
    {
        itsFadeTime = theFadeTime;
        itsDoneSignal = theDoneSignal;

        itsColor.a = 0f;
        itsImage.color = itsColor;
        itsImage.enabled = true;

        StopCoroutine("FadeOutSequence");
        StartCoroutine("FadeInSequence");
    }

// フェードインシーケンス
    IEnumerator FadeInSequence()
    {
        float theAlpha = 0f;

        while (theAlpha < 1f)
        {
            // Alpha advances by frame time divided by fade time, so a 0.5 s fade at 60 fps takes
            // about 30 frames; the final step is pinned to exactly 1.
            theAlpha += Time.deltaTime / itsFadeTime;
            if (theAlpha < 1f)
            {
                itsColor.a = theAlpha;
                itsImage.color = itsColor;
            }
            else
            {
                itsColor.a = 1f;
                itsImage.color = itsColor;
            }

            yield return null;
        }

        if (itsDoneSignal != null)
        {
            itsDoneSignal();
        }
    }

// フェードアウト
    public void FadeOut(float theFadeTime, Action theDoneSignal)
    {
        itsFadeTime = theFadeTime;
        itsDoneSignal = theDoneSignal;

        itsColor.a = 1f;
        itsImage.color = itsColor;

        StopCoroutine("FadeInSequence");
        StartCoroutine("FadeOutSequence");
    }

// フェードアウトシーケンス
    IEnumerator FadeOutSequence()
    {
        float theAlpha = 1f;

        while (0f < theAlpha)
        {
            theAlpha -= Time.deltaTime / itsFadeTime;
            if (0f < theAlpha)
            {
                itsColor.a = theAlpha;
                itsImage.color = itsColor;
            }
            else
            {
                itsColor.a = 0f;
                itsImage.color = itsColor;
                // The image is switched off only on the frame alpha reaches 0.
                itsImage.enabled = false;
            }

            yield return null;
        }

        // Runs only when a fade finishes; a fade stopped by the opposite call never gets here, and
        // its callback has already been replaced by the new one.
        if (itsDoneSignal != null)
        {
            itsDoneSignal();
        }
    }

// 即時開始
    public void CutIn()
    {
        itsColor.a = 1f;
        itsImage.color = itsColor;
        itsImage.enabled = true;
    }

// 即時終了
    public void CutOut()
    {
        itsColor.a = 0f;
        itsImage.color = itsColor;
        itsImage.enabled = false;
    }
}
