/*
 * Keeps a UI Image, and an optional BoxCollider2D, as a cover that fades in and out between
 * scenes. All fade state sits in static fields, so a request made in one scene carries over to the
 * next instance. Each new instance's Awake makes the cover opaque and sets the phase to DELAY.
 * Start then waits, runs any registered open and start actions, and either fades in or stays
 * CLOSE. The public static calls are gated by phase: FadeIn and FadeColor need CLOSE, FadeOut
 * needs OPEN, and the start-action setters need INIT or DELAY; each fade runs as a coroutine on
 * the current instance and ends by calling the stored done callback through SendDoneSignal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------
// シーン間で引き継がれるフェードイン・アウトコンポーネント
//------------------------------------------------------------------------------
public class GlobalFader : MonoBehaviour
{
    // インスペクター設定
    [SerializeField]private float itsDelayTime;

    /// <summary>
    /// Both are taken from this GameObject in Awake; the image's alpha is what gets animated, and
    /// the collider, when present, is on while the cover is shown or fading in or out.
    /// </summary>
    private UnityEngine.UI.Image                itsImage;
    private BoxCollider2D                       itsCollider;

    /// <summary>
    /// Static so any script can reach the latest instance; each Awake overwrites it, and every fade
    /// coroutine is started on it.
    /// </summary>
    private static GlobalFader                  itsInstance;
    /// <summary>
    /// Color the image had in the inspector, used as the FadeOut target when no color is given;
    /// SetDefaultColor replaces it.
    /// </summary>
    private static Color                        itsDefaultColor;
    private static Color                        itsFadeColor;
    /// <summary>
    /// Alpha change per second, from 1 / Clamp(time, 0.1, 10): a 0.5 s fade gives 2, a time of 0 is
    /// treated as 0.1 s (speed 10), and 20 s as 10 s (speed 0.1).
    /// </summary>
    private static float                        itsFadeSpeed;
    /// <summary>
    /// Negative means no fade-in was requested for the next opening; OpeningSequence consumes it
    /// and resets it to -1.
    /// </summary>
    private static float                        itsStartFadeInTime = -1f;
    /// <summary>
    /// Called once after the opening delay and before the fade-in starts, then cleared.
    /// </summary>
    private static Action                       itsOpenSignal;
    /// <summary>
    /// Single pending completion callback shared by every fade; whichever request stores it last is
    /// the one called.
    /// </summary>
    private static Action                       itsDoneSignal;

    /// <summary>
    /// SetStartAction compares phases with &lt;=, so INIT and DELAY must stay the first two values.
    /// </summary>
    private enum  enumFaderPhase
    {
        INIT,
        DELAY,
        CLOSE,
        OPEN,
        FADEIN,
        FADEOUT,
        FADECOLOR
    }
    /// <summary>
    /// Static, so the phase left by the previous scene stays in force until the next instance's
    /// Awake sets DELAY.
    /// </summary>
    private static enumFaderPhase               itsPhase = enumFaderPhase.INIT;

//------------------------------------------------------------------------------
// 初期化
//------------------------------------------------------------------------------
    void Awake()
    {
        itsInstance = this;
        itsImage = GetComponent<UnityEngine.UI.Image>();
        itsCollider = GetComponent<BoxCollider2D>();
        
        // The inspector color is kept as the default fade-out color, then alpha is forced to 1 so
        // the new scene opens fully covered.
        Color theColor = itsImage.color;
        itsDefaultColor = theColor;
        theColor.a = 1f;
        itsImage.color = theColor;
        itsImage.enabled = true;

        if(itsCollider)
        {
            itsCollider.enabled = true;
        }

        itsPhase = enumFaderPhase.DELAY;
    }

//------------------------------------------------------------------------------
// フェードイン開始
//------------------------------------------------------------------------------
    void Start()
    {
        StartCoroutine(OpeningSequence());
    }

//------------------------------------------------------------------------------
// ディレイを入れてフェードイン開始
//------------------------------------------------------------------------------
    IEnumerator OpeningSequence()
    {
        // A zero or negative delay still yields one frame before the start settings are read,
        // giving other scripts' Awake and Start a chance to set them.
        if (0f < itsDelayTime)
        {
            yield return new WaitForSeconds(itsDelayTime);
        }
        else
        {
            yield return null;
        }

        if (itsOpenSignal != null)
        {
            itsOpenSignal();
            itsOpenSignal = null;       // 次のシーンに持ち越さない
        }
        
        // A start fade time of 0 or more begins the fade-in, which ends with the done callback set
        // by SetStartAction; otherwise the cover stays opaque in CLOSE and that callback fires at
        // once.
        if (0f <= itsStartFadeInTime)
        {
            itsFadeSpeed = 1f / Mathf.Clamp(itsStartFadeInTime, 0.1f, 10f);
            itsStartFadeInTime = -1f;   // 次のシーンに持ち越さない
            itsPhase = enumFaderPhase.FADEIN;
            itsInstance.StartCoroutine(itsInstance.FadeInSequence());
        }
        else
        {
            itsPhase = enumFaderPhase.CLOSE;
            SendDoneSignal();
        }
    }

//------------------------------------------------------------------------------
// フェードインスタート
//------------------------------------------------------------------------------
    public static void FadeIn(float theFadeTime, Action theDoneSignal)
    {
        // Accepted only while the screen is covered; in any other phase the request is dropped,
        // but its callback still runs at once so a caller waiting on it moves on.
        if (itsPhase ==  enumFaderPhase.CLOSE)
        {
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEIN;
            itsInstance.StartCoroutine(itsInstance.FadeInSequence());
        }
        else
        {
            print("GlobalFader: FadeIn denied");
            if (theDoneSignal != null)
            {
                theDoneSignal();
            }
        }
    }

//------------------------------------------------------------------------------
// フェードインシーケンス
//------------------------------------------------------------------------------
    IEnumerator FadeInSequence()
    {
        Color   theCurrentColor = itsImage.color;
        // Alpha always restarts from 1 while the RGB of the current image color is kept, so a
        // color set by FadeColor carries through the fade-in.
        float   theAlpha = 1f;

        // フェードイン直後に画面クリックされると処理が進まなくなる？
        yield return null;
        // ダブルバッファのため、更に１フレーム待つ
        yield return null;

        while (0f < theAlpha)
        {
            // With speed 2 at 60 fps each frame removes about 0.033, so the loop ends after about
            // 30 frames, and the last step is clamped to 0.
            theAlpha -= itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Max(theAlpha, 0f);
            itsImage.color = theCurrentColor;

            yield return null;
        }

        // Once transparent, the image and collider are switched off and the phase becomes OPEN,
        // the only phase FadeOut accepts.
        itsImage.enabled = false;
        if (itsCollider)
        {
            itsCollider.enabled = false;
        }
        
        itsPhase = enumFaderPhase.OPEN;
        SendDoneSignal();
    }

//------------------------------------------------------------------------------
// フェードアウト
//------------------------------------------------------------------------------
    public static void FadeOut(float theFadeTime, Action theDoneSignal)
    {
        // The default color's alpha does not matter, because FadeOutSequence drives alpha up from
        // 0.
        FadeOut(theFadeTime, itsDefaultColor, theDoneSignal);
    }

//------------------------------------------------------------------------------
// フェードアウト（カラー指定）
//------------------------------------------------------------------------------
    public static void FadeOut(float theFadeTime, Color theTargetColor, Action theDoneSignal)
    {
        // Only an uncovered screen can fade out; a denied call still runs its callback
        // immediately.
        if (itsPhase ==  enumFaderPhase.OPEN)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEOUT;
            itsInstance.StartCoroutine(itsInstance.FadeOutSequence());
        }
        else
        {
            print("GlobalFader: FadeOut denied");
            if (theDoneSignal != null)
            {
                theDoneSignal();
            }
        }
    }

//------------------------------------------------------------------------------
// フェードアウトシーケンス
//------------------------------------------------------------------------------
    IEnumerator FadeOutSequence()
    {
        // RGB comes from the requested color while alpha rises from 0, and the collider is turned
        // on before the waits so it is in place for the whole fade.
        Color   theCurrentColor = itsFadeColor;
        float   theAlpha = 0f;

        if (itsCollider)
        {
            itsCollider.enabled = true;
        }
        // フェード直後に画面クリックされると処理が進まなくなる？
        yield return null;
        // ダブルバッファのため、更に１フレーム待つ
        yield return null;
        // The image is shown only after the two waits, and it stays enabled after the phase
        // becomes CLOSE.
        itsImage.enabled = true;

        while (theAlpha < 1f)
        {
            theAlpha += itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Min(theAlpha, 1f);
            itsImage.color = theCurrentColor;
            
            yield return null;
        }

        itsPhase = enumFaderPhase.CLOSE;
        SendDoneSignal();
    }

//------------------------------------------------------------------------------
// 色彩変更
//------------------------------------------------------------------------------
    public static void FadeColor(float theFadeTime, Color theTargetColor, Action theDoneSignal)
    {
        // Works only on a covered screen and returns the phase to CLOSE when done, so FadeIn or
        // another FadeColor can follow.
        if (itsPhase ==  enumFaderPhase.CLOSE)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADECOLOR;
            itsInstance.StartCoroutine(itsInstance.FadeColorSequence());
        }
        else
        {
            print("GlobalFader: FadeColor denied");
            if (theDoneSignal != null)
            {
                theDoneSignal();
            }
        }
    }

//------------------------------------------------------------------------------
// 色彩変更シーケンス
//------------------------------------------------------------------------------
    IEnumerator FadeColorSequence()
    {
        // Blends from the cover's current color, alpha included, toward the target; Color.Lerp
        // clamps its factor, so an overshooting last step lands exactly on the target.
        Color   theStartColor = itsImage.color;
        float   theRate = 0f;

        // フェードイン直後に画面クリックされると処理が進まなくなる？
        yield return null;
        // ダブルバッファのため、更に１フレーム待つ
        yield return null;

        while (theRate < 1f)
        {
            theRate += itsFadeSpeed * Time.deltaTime;
            itsImage.color = Color.Lerp(theStartColor, itsFadeColor, theRate);

            yield return null;
        }
        
        itsPhase = enumFaderPhase.CLOSE;
        SendDoneSignal();
    }

//------------------------------------------------------------------------------
// DoneSignal生成
//------------------------------------------------------------------------------
    void SendDoneSignal()
    {
        // The field is cleared before the callback runs, so a callback that starts another fade
        // keeps the done signal it stores instead of having it wiped afterwards.
        if (itsDoneSignal != null)
        {
            Action  theDelegate = itsDoneSignal;
            itsDoneSignal = null;
            theDelegate();
        }
    }

//------------------------------------------------------------------------------
// 色彩設定
//------------------------------------------------------------------------------
    public static void SetDefaultColor(Color theColor)
    {
        // Affects only later FadeOut calls that give no color.
        itsDefaultColor = theColor;
    }

//------------------------------------------------------------------------------
// スタートアクション設定
//------------------------------------------------------------------------------
    public static void SetStartAction(float theFadeTime, Action theOpenSignal, Action theDoneSignal)
    {
        // Honored only between a new instance's Awake and the end of its opening delay; in any
        // other phase the call is ignored and neither callback runs.
        if (itsPhase <= enumFaderPhase.DELAY)
        {
            itsStartFadeInTime = theFadeTime;
            itsOpenSignal = theOpenSignal;
            itsDoneSignal = theDoneSignal;
        }
    }

//------------------------------------------------------------------------------
// スタートアクション設定
//------------------------------------------------------------------------------
    public static void SetStartAction(float theFadeTime, Action theDoneSignal)
    {
        if (itsPhase <= enumFaderPhase.DELAY)
        {
            itsStartFadeInTime = theFadeTime;
            // This overload also clears any open action set earlier.
            itsOpenSignal = null;
            itsDoneSignal = theDoneSignal;
        }
    }

//------------------------------------------------------------------------------
// スタートデリゲート設定
//------------------------------------------------------------------------------
    public static void SetStartDelegate(Action theDoneSignal)
    {
        if (itsPhase <= enumFaderPhase.DELAY)
        {
            // Leaves the start fade time as it is, so with none set the callback fires as soon as
            // the opening delay ends while the cover stays opaque.
            itsDoneSignal = theDoneSignal;
        }
    }
}
