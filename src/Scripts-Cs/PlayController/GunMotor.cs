/*
 * Turns a turret made of the parent transform (gun, turned on y between 90 and 0 degrees) and its
 * child GunBody (body, turned on z). StartUp and ShutDown each run one coroutine per part and call
 * the stored callback once both busy flags clear. MovePosition drives the body to a numbered
 * position and then calls its own callback. Only while itsActiveFlag is set does Update read
 * buttons to turn the body within ±92 degrees and call the fire callback. Each pending callback
 * lives in one field, so a second call replaces the first.
 */
using System;
using System.Collections;
using UnityEngine;
//
// =============================================================================
//
// GunMotor
//
//   StartUp
//      StartUpSequence（StartUpSequence1・2を待って完了通知）
//   ShutDown
//      ShutDownSequence（ShutDownSequence1・2を待って完了通知）
//   MovePosition（指定位置へ移動）
//      MovePositionSequence（完了通知、アクティブフラグセット）
//
//   update
//      移動
//      射撃
//      移動処理の開始と終了
//   SetDelegate
//      射撃通知登録
//
public class GunMotor : MonoBehaviour {

    private Transform itsGunTransform;
    private Transform itsBodyTransform;
    private LoopAudio itsLoopAudio;

    /// <summary>
    /// The code keeps its own copies of the Euler angles and never reads them back from the
    /// transforms, so values like -92 stay negative instead of wrapping to 268.
    /// </summary>
    private Vector3 itsGunEuler;
    private Vector3 itsBodyEuler;

    /// <summary>
    /// Turning rate in degrees per second. It resets to 10 whenever turning starts or Down is held,
    /// and otherwise rises to 90.
    /// </summary>
    private float  itsMoveSpeed = 10.0f;
    /// <summary>
    /// Turning is blocked until Time.time passes this, which is set 0.1 s after each shot.
    /// </summary>
    private float  itsMoveBlockTime = 0.0f;
    /// <summary>
    /// Shots are at least 0.5 s apart.
    /// </summary>
    private float  itsFireBlockTime = 0.0f;

    /// <summary>
    /// The previous frame's turning state, compared each frame to start or stop the loop sound.
    /// </summary>
    private bool   itsMovingFlag;
    /// <summary>
    /// Gates Update. StartUpSequence and MovePositionSequence set it at their end; ShutDown and
    /// MovePosition clear it at once.
    /// </summary>
    private bool   itsActiveFlag;
    private bool   itsGunBusyFlag;
    private bool   itsBodyBusyFlag;

    private Action itsDoneSignal;
    private Action itsFireSignal;
    private Action itsMoveSignal;


    private void Awake () {
        itsGunTransform = transform.parent;
        itsBodyTransform = itsGunTransform.Find("GunBody");
        itsGunEuler = itsGunTransform.localEulerAngles;
        itsBodyEuler = itsBodyTransform.localEulerAngles;
        // Initial pose is gun y 90 and body z 180, the same pose ShutDown ends in, so StartUp
        // always begins from rest.
        itsGunEuler.y = 90.0f;
        itsBodyEuler.z = 180.0f;
        itsGunTransform.localEulerAngles = itsGunEuler;
        itsBodyTransform.localEulerAngles = itsBodyEuler;
        itsLoopAudio = GetComponent<LoopAudio>();
    }


    // 管理状態による射撃動作可否
    // ボタンを押すと回転・射撃
    private void Update () {
        if (itsActiveFlag) {
            bool theMovedFlag = false;
            // Holding "void" suspends turning and firing. The sound logic below still runs with
            // theMovedFlag false, so the loop sound stops.
            if (!Input.GetButton("void")) {
                if (itsMoveBlockTime < Time.time) {
                    // Right adds 1 and Left adds 2. Pressing both gives 3, which matches no case,
                    // so the body does not turn.
                    int theButtonStatus = 0;
                    if (Input.GetButton("Right")) ++theButtonStatus;
                    if (Input.GetButton("Left")) theButtonStatus += 2;
                    switch (theButtonStatus) {
                        case 1:
                            float theAngleR = itsBodyEuler.z;
                            if (theAngleR > -92.0f) {
                                // Right lowers z toward -92. At speed 10 and a 0.02 s frame the
                                // step is 0.2 degrees, and Mathf.Max stops it exactly at the
                                // limit.
                                theAngleR = Mathf.Max(theAngleR - itsMoveSpeed * Time.deltaTime, -92.0f);
                                itsBodyEuler.z = theAngleR;
                                itsBodyTransform.localEulerAngles = itsBodyEuler;
                                theMovedFlag = true;
                            }
                            break;
                        case 2:
                            float theAngleL = itsBodyEuler.z;
                            if (theAngleL < 92.0f) {
                                theAngleL = Mathf.Min(theAngleL + itsMoveSpeed * Time.deltaTime, 92.0f);
                                itsBodyEuler.z = theAngleL;
                                itsBodyTransform.localEulerAngles = itsBodyEuler;
                                theMovedFlag = true;
                            }
                            break;
                    }
                }

                if (Input.GetButtonDown("Up") && (itsFireBlockTime < Time.time)) {
                    itsFireBlockTime = Time.time + 0.5f;
                    itsMoveBlockTime = Time.time + 0.1f;
                    // SetDelegate must have been called before the gun becomes active; this
                    // invokes the delegate without a null check.
                    itsFireSignal();
                }
            }

            // 移動状態により動者音を管理
            if (theMovedFlag == itsMovingFlag) {
                // While turning continues, speed climbs 400 degrees per second per second up to
                // 90. From 10 with 0.02 s frames it goes 18, 26 and so on, reaching 90 after 0.2
                // s. Holding Down pins it at 10.
                if (itsMovingFlag) {
                    if (Input.GetButton("Down")) itsMoveSpeed = 10.0f;
                    else if (itsMoveSpeed < 90.0f) {
                        itsMoveSpeed = Mathf.Min(itsMoveSpeed + 400.0f * Time.deltaTime, 90.0f);
                    }
                }
            }
            else {
                // On a change of state, starting to turn plays the loop sound and resets the
                // speed, and stopping fades the sound out.
                itsMovingFlag = theMovedFlag;
                if (itsMovingFlag) {
                    itsLoopAudio.PlayAudio(0.1f);
                    itsMoveSpeed = 10.0f;
                }
                else itsLoopAudio.StopAudio(0.1f);
            }
        }
    }


    //  StartUp
    //  StartUpSequence（StartUpSequence1・2を待ってから）
    //  StartUpSequence1（銃動かし始める）
    //  StartUpSequence2（砲台動かし始める）
    //  （StartUpSequence1）
    //  StartUpSequence1（銃動かし終わり待ち）
    //  （StartUpSequence2）
    //  StartUpSequence2（砲台動かし終わり待ち）
    //  GunMotor.StartUp
    public void StartUp (Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
        itsLoopAudio.PlayAudio(0.1f);
        StartCoroutine(StartUpSequence());
    }

    private IEnumerator StartUpSequence () {
        itsGunBusyFlag = true;
        itsBodyBusyFlag = true;
        StartCoroutine(StartUpSequence1());
        StartCoroutine(StartUpSequence2());
        // Each sub-sequence clears its own busy flag one frame after its final pose, so this waits
        // for the slower of the two.
        yield return new WaitWhile(() => ((itsBodyBusyFlag) || (itsGunBusyFlag)));
        itsLoopAudio.StopAudio(0.1f);
        itsDoneSignal();                            // StartUp完了通知

        yield return null;
        // Input is enabled one frame after the done callback runs.
        itsActiveFlag = true;
        itsMovingFlag = false;
    }

    private IEnumerator StartUpSequence1 () {
        // After 0.5 s, the gun swings from its stored angle down to 0 at 90 degrees per second,
        // about 1 s from 90, and then snaps to exactly 0.
        float theAngle = itsGunEuler.y;
        yield return new WaitForSeconds(0.5f);
        while (true) {
            theAngle -= 90.0f * Time.deltaTime;
            if (theAngle > 0.0f) {
                itsGunEuler.y = theAngle;
                itsGunTransform.localEulerAngles = itsGunEuler;
            } else {
                itsGunEuler.y = 0.0f;
                itsGunTransform.localEulerAngles = itsGunEuler;
                break;
            }
            yield return null;
        }
        yield return null;
        itsGunBusyFlag = false;
    }

    private IEnumerator StartUpSequence2 () {
        float theAngle = itsBodyEuler.z;
        // Negative angles are shifted up so the body always turns upward to 360 and snaps to 0.
        // From the rest angle of 180 this takes 2 s; from -30 it becomes 330 and turns 30 degrees.
        if (theAngle < 0.0f) theAngle += 360.0f;
        while (true) {
            theAngle += 90.0f * Time.deltaTime;
            if (theAngle < 360.0f) {
                itsBodyEuler.z = theAngle;
                itsBodyTransform.localEulerAngles = itsBodyEuler;
            } else {
                itsBodyEuler.z = 0.0f;
                itsBodyTransform.localEulerAngles = itsBodyEuler;
                break;
            }
            yield return null;
        }
        yield return null;
        itsBodyBusyFlag = false;
    }


    //  ShutDown
    //  ShutDownSequence（ShutDownSequence1・2を待ってから）
    //  ShutDownSequence1（銃動かし始める）
    //  ShutDownSequence2（砲台動かし始める）
    //  （ShutDownSequence1）
    //  ShutDownSequence1（銃動かし終わり待ち）
    //  （ShutDownSequence2）
    //  ShutDownSequence2（砲台動かし終わり待ち）
    //  GunMotor.ShutDown
    public void ShutDown (Action theDoneSignal) {
        itsDoneSignal = theDoneSignal;
        itsLoopAudio.PlayAudio(0.1f);

        // Input stops at once, before the parts start moving.
        itsActiveFlag = false;
        StartCoroutine(ShutDownSequence());
    }

    private IEnumerator ShutDownSequence () {
        itsGunBusyFlag = true;
        itsBodyBusyFlag = true;
        StartCoroutine(ShutDownSequence1());
        StartCoroutine(ShutDownSequence2());
        yield return new WaitWhile(() => ((itsBodyBusyFlag) || (itsGunBusyFlag)));
        itsLoopAudio.StopAudio(0.1f);
        AudioClipPlayer.PlayStop();
        itsDoneSignal();                            // ShutDown完了通知
    }

    private IEnumerator ShutDownSequence1 () {
        float theAngle = itsGunEuler.y;
        // Angles above 180 count as negative, so 350 becomes -10 and the gun turns up 100 degrees
        // to 90.
        if (theAngle > 180.0f) theAngle -= 360.0f;
        yield return new WaitForSeconds(0.1f);
        while (true) {
            theAngle += 90.0f * Time.deltaTime;
            if (theAngle < 90.0f) {
                itsGunEuler.y = theAngle;
                itsGunTransform.localEulerAngles = itsGunEuler;
            } else {
                itsGunEuler.y = 90.0f;
                itsGunTransform.localEulerAngles = itsGunEuler;
                break;
            }
            yield return null;
        }
        yield return null;
        itsGunBusyFlag = false;
    }

    private IEnumerator ShutDownSequence2 () {
        float theAngle = itsBodyEuler.z;
        // Angles up to 180 get 360 added, so the body always turns downward to 180. For example,
        // -92 becomes 268 (88 degrees) and 0 becomes 360 (180 degrees).
        if (theAngle <= 180.0f) theAngle += 360.0f;
        while (true) {
            theAngle -= 90.0f * Time.deltaTime;
            if (theAngle > 180.0f) {
                itsBodyEuler.z = theAngle;
                itsBodyTransform.localEulerAngles = itsBodyEuler;
            } else {
                itsBodyEuler.z = 180.0f;
                itsBodyTransform.localEulerAngles = itsBodyEuler;
                break;
            }
            yield return null;
        }
        yield return null;
        itsBodyBusyFlag = false;
    }


    //  移動開始位置を0°、１区画＝1.8°で移動
    //  GunMotor.MovePosition
    //  MovePositionSequence
    //      指定位置まで自動移動
    //      移動位置に微調整
    //      移動完了通知
    public void MovePosition (int thePosition, Action theMoveSignal) {
        itsMoveSignal = theMoveSignal;
        itsLoopAudio.PlayAudio(0.1f);
        itsActiveFlag = false;
        // Position p becomes angle (50 - p) * 1.8: p 0 gives 90, p 50 gives 0, and p 100 gives
        // -90.
        StartCoroutine(MovePositionSequence((50 - thePosition) * 1.8f));
    }

    private IEnumerator MovePositionSequence (float theTarget) {
        // Brings the stored angle near ±180 before comparing. For example, 268 gives (448 % 360) -
        // 180 = -92.
        float theCurrentPosition = (itsBodyEuler.z + 180.0f) % 360.0f - 180.0f;
        float theSpeed = Mathf.Sign(theTarget - theCurrentPosition) * 90.0f;
        // The loop runs while the remaining distance has the same sign as the speed, so it ends on
        // the frame that reaches or passes the target. The step is capped at 0.05 s worth, or 4.5
        // degrees, so a slow frame cannot jump far past it.
        while (Mathf.Sign((theTarget - theCurrentPosition) * theSpeed) > 0.0f) {
            theCurrentPosition += theSpeed * Mathf.Min(Time.deltaTime, 0.05f);
            itsBodyEuler.z = theCurrentPosition;
            itsBodyTransform.localEulerAngles = itsBodyEuler;
            yield return null;
        }
        // Snaps to the exact target after any overshoot.
        itsBodyEuler.z = theTarget;
        itsBodyTransform.localEulerAngles = itsBodyEuler;
        itsLoopAudio.StopAudio(0.1f);

        yield return null;
        // The callback runs one frame after the snap, then input comes back with the turning state
        // cleared.
        itsMoveSignal();                            // Position説定完了通知
        itsActiveFlag = true;
        itsMovingFlag = false;
    }


    // 現在位置（0～100）取得
    public int GetPosition () {
        // Reverses the MovePosition mapping and clamps it to 0 through 100. z 0 gives (540 % 360)
        // - 90 = 90, so 50. z -90 gives 270 - 90 = 180, so 100. z -92 gives 182, which clamps to
        // 180, so 100.
        return Mathf.RoundToInt(Mathf.Clamp((540.0f - itsBodyEuler.z) % 360.0f - 90.0f, 0.0f, 180.0f) / 1.8f);
    }


    /// <summary>
    /// The fire callback that Update calls when Up is pressed and the fire block has expired.
    /// </summary>
    public void SetDelegate (Action theFireSignal) {
        itsFireSignal = theFireSignal;
    }
}
