/*
 * Fits a camera's viewport inside the area that keeps the base aspect ratio, centring it with bars
 * on the longer side. Each instance registers itself in a static ten-slot array during Awake.
 * ScreenManager's polling loop calls ChangeAllAspect with each new correction factor, which
 * reaches every registered instance. Start applies the factor ScreenManager holds at that moment,
 * and ChangeRect lets callers swap the base viewport, which is then mapped into the centred area.
 */
using UnityEngine;

/// <summary>
/// カメラ表示領域制御（ScreenManagerより参照される）
/// </summary>
public class ScreenManagerCamera : MonoBehaviour
{
    /// <summary>
    /// カメラ
    /// </summary>
    private Camera itsCamera;
    
    /// <summary>
    /// 現在のウィンドウアスペクトの描画表示領域（0 ～ 1）
    /// </summary>
    private Rect itsCameraRect;
    
    /// <summary>
    /// 設定ウィンドウアスペクトの描画表示領域（0 ～ 1）
    /// </summary>
    private Rect itsBaseRect;

    /// <summary>
    /// このインスタンスが持つアスペクト補正係数
    /// </summary>
    private float itsAspectScale;
    
    /// <summary>
    /// 登録されたインスタンス
    /// </summary>
    private static ScreenManagerCamera[] itsInstances = new ScreenManagerCamera[10];  // ScreenManagerCameraクラスの実体参照用配列
    
    /// <summary>
    /// 登録されたインスタンス数
    /// </summary>
    private static int itsInstanceCount = 0;  // 実体数

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        // アスペクト変更時に全てのインスタンスが通知を受けるように配列に参照を記録
        ScreenManagerCamera.itsInstances[ScreenManagerCamera.itsInstanceCount] = this;
        // Registering before Start means a resize seen by ScreenManager reaches this camera from
        // then on.
        ScreenManagerCamera.itsInstanceCount++;

        // カメラ参照を記録
        this.itsCamera = gameObject.GetComponent<Camera>();

        // ウィンドウアスペクト通常時の描画表示領域の設定を記録
        this.itsCameraRect = this.itsCamera.rect;    // ダミー設定用に現在の値を念の為参照に記録する
        // The viewport set on the camera in the scene becomes the base rect that ChangeAspect maps
        // into the centred area, until ChangeRect replaces it.
        this.itsBaseRect = this.itsCameraRect;       // とりあえずのダミー設定
    }

    /// <summary>
    /// 初期化２（Awakeの後に動く処理）
    /// </summary>
    private void Start()
    {
        // このインスタンスのアスペクト補正係数のウィンドウアスペクトでの初期挙動を設定
        this.itsAspectScale = ScreenManager.GetAspectScale();
        // Picks up the factor ScreenManager has already computed, so a camera that starts after a
        // resize is still corrected.
        this.ChangeAspect(this.itsAspectScale);
    }

    /// <summary>
    /// 描画表示領域を変更する
    /// </summary>
    /// <param name="theValue">描画表示領域</param>
    public void ChangeRect(Rect theValue)
    {
        this.itsBaseRect = theValue;
        // Reapplies the stored factor so the new base rect takes effect without waiting for a
        // resize.
        this.ChangeAspect(this.itsAspectScale);
    }

    /// <summary>
    /// 登録されているアスペクトを補正する
    /// </summary>
    /// <param name="theScale">アスペクト補正係数</param>
    public static void ChangeAllAspect(float theScale)
    {
        if (0 < ScreenManagerCamera.itsInstanceCount)
        {
            for (int theIndex = 0; theIndex < ScreenManagerCamera.itsInstanceCount; theIndex++)
            {
                ScreenManagerCamera.itsInstances[theIndex].ChangeAspect(theScale);
            }
        }
    }

    /// <summary>
    /// アスペクトを補正する
    /// </summary>
    /// <param name="theScale">アスペクト補正係数</param>
    private void ChangeAspect(float theScale)
    {
        // Storing the factor lets ChangeRect reapply it later.
        this.itsAspectScale = theScale;

        // アスペクトがベースウィンドウサイズと同じであれば
        if (this.itsAspectScale == 1f)
        {
            // 元の描画表示領域を適用する
            this.itsCameraRect = this.itsBaseRect;
        }
        else
        {
            // 描画表示領域の基準をセンタリングを行う値にセットする
            // 横長になった場合はスクリーンの縦は変わらないので
            if (1f < this.itsAspectScale)
            {
                // Wider window: full height, with the width shrunk by the factor and centred.
                // Scale 1.2 gives width 0.833 and x 0.083.
                this.itsCameraRect.y = 0;
                this.itsCameraRect.height = 1f;
                this.itsCameraRect.width = 1f / this.itsAspectScale;
                this.itsCameraRect.x = (1f - this.itsCameraRect.width) / 2f;
            }
            // 縦長になった場合はスクリーンの横は変わらないので
            else
            {
                // Taller window: full width, with the height equal to the factor and centred.
                // Scale 0.8 gives height 0.8 and y 0.1.
                this.itsCameraRect.x = 0;
                this.itsCameraRect.width = 1f;
                this.itsCameraRect.height = this.itsAspectScale;
                this.itsCameraRect.y = (1f - this.itsCameraRect.height) / 2f;
            }

            // カメラ描画表示領域の初期値が1.0でない場合はカメラ表示領域の長さを一律スライドを行う
            if(this.itsBaseRect != new Rect(0f, 0f, 1f, 1f))
            {
                // A base rect that is not full screen is mapped into the centred area in its own
                // proportions. Base (0.5, 0, 0.5, 1) with the 1.2 case gives x = 0.083 + 0.5 ×
                // 0.833 = 0.5 and width 0.417.
                this.itsCameraRect.x = this.itsCameraRect.x + (this.itsBaseRect.x * this.itsCameraRect.width);
                this.itsCameraRect.y = this.itsCameraRect.y + (this.itsBaseRect.y * this.itsCameraRect.height);
                this.itsCameraRect.width = this.itsCameraRect.width * this.itsBaseRect.width;
                this.itsCameraRect.height = this.itsCameraRect.height * this.itsBaseRect.height;
            }
        }
        
        // 変更
        itsCamera.rect = itsCameraRect;
    }
}
