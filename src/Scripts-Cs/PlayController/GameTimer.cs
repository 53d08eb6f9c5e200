/*
 * Counts down whole seconds to a stop time fixed by StartTimer, showing the remaining seconds on a
 * number display and calling the timeout callback set by SetDelegate when the count reaches zero.
 * Update redraws only when the rounded-up remaining time falls below the last shown value, so the
 * display changes once per second. With speech on, a stage counter plays the 2-minute, 1-minute
 * and 10-second announcements at most once each, in that order, and stage 9 means no more
 * announcements. ResetTimer stops and hides the countdown without calling the callback.
 */
using System;
using UnityEngine;
//
// =============================================================================
//
// GameTimer
//
public class GameTimer : MonoBehaviour {

    [SerializeField]
    private NumberDisplay   itsNumberDisplay = null;
    [SerializeField]
    private GameObject      itsEscInfo = null;

    /// <summary>
    /// Absolute Time.time at which the count reaches zero, set once per start.
    /// </summary>
    private float  itsStopTime;         // 停止時刻
    private int    itsTimeRemain;       // 残り時間
    private int    itsTimerStage;       // タイマー残りアナウンスステージ
    private bool   itsActiveFlag;       // タイマー稼働中フラグ
    private bool   itsSpeechFlag;       // タイマー少アナウンスフラグ
    private Action itsTimeOutSignal;    // タイムアウト通知


    private void Start () {
        itsNumberDisplay.SetDigitSprites(GameSpriteProvider.GetDigit());
    }


    private void Update () {
        if (itsActiveFlag) {
            // ブレイクボタンが押されていたら、タイムを切り上げ
            int theTime = Mathf.CeilToInt(itsStopTime - Time.time);
            // Holding Break while "void" is not held forces the time to zero, so the countdown
            // ends on this frame.
            if (Input.GetButton("Break") && (!Input.GetButton("void"))) theTime = 0;
            // Example: stop time 100.0 and Time.time 40.3 give ceil(59.7) = 60, which is shown
            // once and then stays until the value becomes 59.
            if (theTime < itsTimeRemain) {
                itsTimeRemain = theTime;
                itsNumberDisplay.SetValue(itsTimeRemain);
                // Clearing the active flag after the callback stops every later frame, so the
                // callback runs once per countdown.
                if (itsTimeRemain == 0) {           // Time out
                    itsEscInfo.SetActive(false);
                    itsTimeOutSignal();             // SetDeltgate
                    itsActiveFlag = false;
                    return;
                }
                // At most one stage advances per one-second drop. Case 0 plays when 120 or less
                // remains, case 1 at 60 or less, and case 2 at 10 or less.
                if (itsSpeechFlag) switch (itsTimerStage) {
                    case 0:                         // 2分前
                        if (itsTimeRemain >= 121) break;
                        AudioClipPlayer.PlayCount2m();
                        itsTimerStage = 1;
                        break;
                    case 1:                         // 1分前
                        if (itsTimeRemain >= 61) break;
                        AudioClipPlayer.PlayCount1m();
                        itsTimerStage = 2;
                        break;
                    case 2:                         // 10秒前
                        if (itsTimeRemain >= 11) break;
                        AudioClipPlayer.PlayCount10s();
                        itsTimerStage = 9;
                        break;
                }
            }
        }
    }


    // StartTimer（ゲーム開始時）
    public void StartTimer (int theTime) {
        // タイマーコール状態セット
        if (itsSpeechFlag) {
            // Announcements within about five seconds of the start are skipped. Example:
            // StartTimer(100) begins at stage 1, so the 2-minute call never plays and the 1-minute
            // call plays when the display reaches 60.
            if (theTime > 125) itsTimerStage = 0;
            else if (theTime > 65) itsTimerStage = 1;
            else if (theTime > 15) itsTimerStage = 2;
            else itsTimerStage = 9;
        }
        else itsTimerStage = 9;

        itsActiveFlag = true;
        itsTimeRemain = theTime;
        itsStopTime = Time.time + itsTimeRemain;
        itsNumberDisplay.SetValue(itsTimeRemain);
        itsNumberDisplay.gameObject.SetActive(true);
        itsEscInfo.SetActive(true);
    }


    // ResetTimer（ゲーム強制終了リセット）
    public void ResetTimer () {
        // Stops the countdown without calling the timeout callback.
        itsActiveFlag = false;
        itsNumberDisplay.gameObject.SetActive(false);
        itsEscInfo.SetActive(false);
    }


    // （ゲーム設定変更）
    public void SetSpeech (bool theValue) {
        itsSpeechFlag = theValue;
    }

    // （ゲーム設定参照）
    public bool RefSpeech () {
        return itsSpeechFlag;
    }


    public void SetDelegate (Action theTimeOutSignal) {
        itsTimeOutSignal = theTimeOutSignal;
    }
}
