/*
 * Draws an aiming line from this object and tells whatever it touches that it is being aimed at.
 * While SetActive(true) is in force, Update raycasts each frame along the local up axis, up to 110
 * units, against three physics layers. It then moves the line's far end to the hit distance or to
 * full range.
 */
using UnityEngine;
//
// =============================================================================
//
// GuideEmitter
//   ガイド・ビーム発射
//   ビームのヒット処理
//
//   SetActive（ON/OFF）
//      ビーム位置・ビーム消去
//
public class GuideEmitter : MonoBehaviour {

    private readonly float  itsBeamRange = 110.0f;      // ビームの射程
    private readonly int    itsTargetLayer = (1 << 17) | (1 << 19) | (1 << 20);   // 当たり判定レイヤー

    // ビーム関係
    private LineRenderer  itsRenderer;              // ビーム描画ライン
    private bool          itsActiveFlag;            // ビーム稼働中フラグ

    // ビーム関係
    private Vector3       itsEndPosition = Vector3.zero;    // ビーム先端位置・表示の際の計算用


    private void Awake () {
        itsRenderer = GetComponent<LineRenderer>();
        // The line starts hidden and only SetActive shows it.
        itsRenderer.enabled = false;
    }


    /// ビーム先端位置とヒット処理
    private void Update () {
        if (itsActiveFlag) {
            if (Physics.Raycast(transform.position, transform.up, out RaycastHit theHit, itsBeamRange, itsTargetLayer)) {
                // Only y changes, so a hit at 42 units puts the second point at (0, 42, 0).
                itsEndPosition.y = theHit.distance;
                itsRenderer.SetPosition(1, itsEndPosition);
                // Targets without a BeamAffecter are skipped. BeamAim is called on every frame the
                // line rests on a target.
                theHit.transform.GetComponent<BeamAffecter>()?.BeamAim();
            } else {
                itsEndPosition.y = itsBeamRange;
                itsRenderer.SetPosition(1, itsEndPosition);
            }
        }
    }


    /// ガイド・ビームの照射
    public void SetActive (bool theValue) {
        itsActiveFlag = theValue;
        itsRenderer.enabled = theValue;
    }
}
