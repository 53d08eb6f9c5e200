/*
 * Fires one short beam. FireBeam starts two hit particle systems, shows the line and starts
 * BeamSequence. For about 0.1 s, Update sphere-casts each frame along the local up axis, places
 * the line end and both particles at the hit or at the 90-unit range, and calls BeamHit on the
 * target. BeamSequence then stops the particles, resets the positions and hides the line.
 */
using UnityEngine;
using System.Collections;
//
// =============================================================================
//
// GunEmitter
//   ビーム発射
//   ビームのヒット処理
//
//   FireBeam
//      ビーム発射
//   BeamSequence
//      ビーム位置・ビーム消去
//
public class GunEmitter : MonoBehaviour {

    private readonly float  itsBeamSize  = 0.05f;       // ビームのサイズ
    private readonly float  itsBeamRange = 90.0f;       // ビームの射程
    /// <summary>
    /// Two layers, one fewer than GuideEmitter checks, so the aiming line can stop on objects this
    /// beam passes.
    /// </summary>
    private readonly int    itsTargetLayer = (1 << 17) | (1 << 19);    // 当たり判定レイヤー

    // ビーム関係
    private LineRenderer  itsRenderer;              // ビーム描画ライン
    private Transform     itsParticleTransform1;    // ヒット激突パーティクル位置
    private Transform     itsParticleTransform2;    // ヒット溶発パーティクル位置
    private ParticleSystem itsParticle1;            // ヒット激突パーティクル
    private ParticleSystem itsParticle2;            // ヒット溶発パーティクル
    private bool         itsActiveFlag  = false;    // ビーム稼働中フラグ

    // ビーム関係
    private Vector3       itsEndPosition = Vector3.zero;    // ビーム先端位置・表示の際の計算用


    private void Awake () {
        itsRenderer = GetComponent<LineRenderer>();
        // Awake needs children with these exact names; Find returns null otherwise and the next
        // GetComponent call throws.
        itsParticleTransform1 = transform.Find("HitParticle1");
        itsParticle1 = itsParticleTransform1.GetComponent<ParticleSystem>();
        itsParticleTransform2 = transform.Find("HitParticle2");
        itsParticle2 = itsParticleTransform2.GetComponent<ParticleSystem>();

        itsRenderer.enabled = false;
    }


    /// ビーム先端位置とヒット処理
    private void Update () {
        if (itsActiveFlag) {
            // The 0.05 radius makes the beam a thin tube rather than a single ray, so near misses
            // still count.
            if (Physics.SphereCast(transform.position, itsBeamSize, transform.up, out RaycastHit theHit, itsBeamRange, itsTargetLayer)) {
                itsEndPosition.y = theHit.distance;
                itsParticleTransform1.localPosition = itsEndPosition;
                itsParticleTransform2.localPosition = itsEndPosition;
                itsRenderer.SetPosition(1, itsEndPosition);
                // BeamHit runs on every frame of the roughly 0.1 s shot, so one target can receive
                // several calls per shot.
                theHit.transform.GetComponent<BeamAffecter>()?.BeamHit();
            } else {
                itsEndPosition.y = itsBeamRange;
                itsParticleTransform1.localPosition = itsEndPosition;
                itsParticleTransform2.localPosition = itsEndPosition;
                itsRenderer.SetPosition(1, itsEndPosition);
            }
        }
    }


    /// ビーム発射
    public void FireBeam () {
        // A call while a shot is still live is ignored, so shots never overlap.
        if (!itsActiveFlag) {
            itsActiveFlag = true;
            itsParticle1.Play();
            itsParticle2.Play();
            itsRenderer.enabled = true;
            StartCoroutine(BeamSequence());
        }
    }

    // 仕上げシーケンス
    private IEnumerator BeamSequence () {
        yield return new WaitForSeconds(0.101f);
        itsParticle1.Stop();
        // Particle 1 is cleared at once, while particle 2 is only stopped, so its existing
        // particles play out.
        itsParticle1.Clear();
        itsParticle2.Stop();
        itsParticleTransform1.localPosition = Vector3.zero;
        itsParticleTransform2.localPosition = Vector3.zero;
        // Until the next shot's first Update, the line end stays at (0, 3, 0) and the particles
        // stay at the origin.
        itsEndPosition.y = 3.0f;
        itsRenderer.SetPosition(1, itsEndPosition);
        itsRenderer.enabled = false;
        itsActiveFlag = false;
    }
}
