/*
 * Keeps a fixed base aspect ratio on screen while the window is resized, and offers static calls
 * to resize, fit or fullscreen the window. Awake derives the base size, its smallest integer unit
 * and the aspect correction factor. The Start coroutine then polls the Screen size, recomputes the
 * factor on every change and pushes it at once to every registered ScreenManagerCamera. Once the
 * size has held still for half a second, it increments a counter and fires a single registered
 * callback. The factor and sizes live in static fields, so the static helpers assume one instance
 * whose Awake has already run.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面制御
/// </summary>
public class ScreenManager : MonoBehaviour
{
    /// <summary>
    /// スクリーンバッファ（基準）の最適サイズを設定する
    /// </summary>
    [SerializeField] private Vector2Int itsStandardSize;

    /// <summary>
    /// （現在の）ウィンドウ比率に応じたアスペクト補正係数
    /// </summary>
    private static float itsAspectScale;

    /// <summary>
    /// ベース解像度（横）
    /// </summary>
    private static int itsBaseWidth;

    /// <summary>
    /// ベース解像度（縦）
    /// </summary>
    private static int itsBaseHeight;

    /// <summary>
    /// 最小ウィンドウサイズ指定用
    /// </summary>
    private static int itsUnitWidth;

    /// <summary>
    /// 最小ウィンドウサイズ指定用
    /// </summary>
    private static int itsUnitHeight;

    /// <summary>
    /// チェック用カウンタ
    /// </summary>
    private static int itsCheckCount;

    /// <summary>
    /// カメラ
    /// </summary>
    private Camera itsCamera;

    /// <summary>
    /// 現在のウィンドウサイズ（横）
    /// </summary>
    private static int itsCurrentWidth;

    /// <summary>
    /// 現在のウィンドウサイズ（縦）
    /// </summary>
    private static int itsCurrentHeight;

    /// <summary>
    /// 現在のアスペクト
    /// </summary>
    private float itsCurrentAspect;
    
    /// <summary>
    /// 基準のアスペクト
    /// </summary>
    private float itsBaseAspect;

    /// <summary>
    /// ウィンドウの更新を通知するハンドラ
    /// </summary>
    private static System.Action itsUpdateSignal;
    
    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        // アスペクトの基準を記録
        this.itsCamera = gameObject.GetComponent<Camera>();
        itsBaseWidth = this.itsStandardSize.x;
        itsBaseHeight = this.itsStandardSize.y;
        // Width over height, scaled by 90. SetupAspect uses the same factor, so it cancels out in
        // the ratio; for 1920x1080 this gives 160.
        this.itsBaseAspect = 90f * itsBaseWidth / itsBaseHeight;

        // 最小ウィンドウサイズを計算して基準解像度を当てはめて記録
        int theGCM = GCM(itsBaseHeight, itsBaseWidth);
        // Reducing by the GCD gives the base aspect in smallest integers, e.g. 1920x1080 with GCD
        // 120 gives 16x9. Fit and fullscreen sizes are whole multiples of this unit.
        itsUnitWidth = itsBaseWidth / theGCM;
        itsUnitHeight = itsBaseHeight / theGCM;

        // 現在のウィンドウアスペクトを記録
        itsCurrentWidth = this.itsStandardSize.x;
        // The current size starts as the base size rather than the Screen size, so the first scale
        // is 1. The polling loop in Start picks up any real difference on its first pass.
        itsCurrentHeight = this.itsStandardSize.y;
        this.SetupAspect();
    }

    /// <summary>
    /// 初期化２（Awakeの後に動く処理）
    /// </summary>
    private IEnumerator Start()
    {
        // ウィンドウの状態監視の間隔
        float theCheckInterval = 0.1f;
        
        // 再調整を行う時間（サイズ変更が完了したら）
        float theCheckTime = float.PositiveInfinity;

        // ゲームカメラの優先順位が高ければ全て下げておく
        if (Camera.main.depth <= this.itsCamera.depth)
        {
            // Drops this camera one below the main camera so that it renders before it.
            this.itsCamera.depth = Camera.main.depth - 1f;

            if (Application.isEditor)
            {
                print($"{nameof(ScreenManager)}: Depth adjusted.");
            }
        }
        
        // ウィンドウサイズが最小ウィンドウサイズよりも小さくなった場合はリセットして戻す
        if (Screen.width < itsBaseWidth / 2 || Screen.height < itsBaseHeight / 2)
        {
            // Restores the base size in windowed mode when either side is under half the base,
            // e.g. below 960 wide or 540 high for a 1920x1080 base.
            ResetWindow();
        }

        // ウィンドウの状態を監視
        while (true)
        {
            // ウィンドウの解像度に変化があったら再調整を行うまでの時間を設定し更新
            if (itsCurrentWidth != Screen.width || itsCurrentHeight != Screen.height)
            {
                itsCurrentWidth = Screen.width;
                itsCurrentHeight = Screen.height;
                // Viewports are corrected right away on every observed change, so they track the
                // window while it is still being dragged.
                SetupAspect();
                ScreenManagerCamera.ChangeAllAspect(itsAspectScale);
                theCheckInterval = 0.05f;
                // Polling speeds up to 0.05 s, and every further change pushes the deadline 0.5 s
                // past the latest change, so settling waits until the size has stayed still that
                // long.
                theCheckTime = Time.time + 0.5f;
            }
            else if (theCheckTime < Time.time)
            {
            // ウィンドウサイズが決まったら補正係数を再設定して通知を行う
                itsCheckCount++;
                theCheckInterval = 0.1f;
                // Resetting the deadline to infinity makes the counter and callback fire once per
                // settled resize rather than on every later tick.
                theCheckTime = float.PositiveInfinity;
                // Only the delegate last passed to SetUpdateDelegate is called, and nothing
                // happens when none is set.
                itsUpdateSignal?.Invoke();
            }

            // 一定間隔で待機
            yield return new WaitForSeconds(theCheckInterval);
        }
    }

    /// <summary>
    /// アスペクトを計算
    /// </summary>
    private void SetupAspect()
    {
        // 現在のアスペクトを計算
        this.itsCurrentAspect = 90f * itsCurrentWidth / itsCurrentHeight;
        
        // アスペクト補正係数を計算
        itsAspectScale = this.itsCurrentAspect / this.itsBaseAspect;

        // 基準アスペクトと同じであれば
        if (itsAspectScale == 1f)
        {
            // カメラが有効であれば無効化
            if (this.itsCamera) this.itsCamera.enabled = false;
        }
        else
        {
            // 再度有効にする
            if (this.itsCamera) this.itsCamera.enabled = true;
        }
    }

    /// <summary>
    /// ウィンドウの更新チェック回数参照
    /// </summary>
    /// <returns>更新チェック回数</returns>
    public static int RefCheckCount()
    {
        // Number of settled resizes so far; a caller can compare it with an earlier value to see
        // that the window changed.
        return itsCheckCount;
    }

    /// <summary>
    /// アスペクト補正係数参照
    /// </summary>
    /// <returns>アスペクト補正係数</returns>
    public static float GetAspectScale()
    {
        return itsAspectScale;
    }

    /// <summary>
    /// 現在のウィンドウの解像度参照
    /// </summary>
    /// <returns>現在のウィンドウの解像度</returns>
    public static Vector2Int GetCurrentSize()
    {
        return new Vector2Int(itsCurrentWidth, itsCurrentHeight);
    }

    /// <summary>
    /// フルスクリーンモードの判別
    /// </summary>
    /// <returns>フルスクリーンモードか否か</returns>
    public static bool RefFullScreen()
    {
        return Screen.fullScreen;
    }

    /// <summary>
    /// ウィンドウの最大化
    /// </summary>
    /// <param name="theFitScale">調整方法</param>
    public static void FullScreenWindow(int theFitScale = 0)
    {
        // -1 uses the monitor's native resolution and 0 the base size. Any other value uses the
        // largest unit multiple that fits and is a multiple of theFitScale.
        switch (theFitScale)
        {
            // 調整なし
            case -1:
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                break;

            // 基準解像度で表示
            case 0:
                Screen.SetResolution( itsBaseWidth, itsBaseHeight, true);
                break;

            // 調整あり（指示値）
            default:{
                int theCurrentWidth = Screen.currentResolution.width;
                int theCurrentHeight = Screen.currentResolution.height;
                int theMuliply;
                // Compares the monitor aspect with the base aspect. On a wider monitor the height
                // limits the size; otherwise the width does.
                if (1f < 1f * theCurrentWidth / theCurrentHeight / (1f * itsBaseWidth / itsBaseHeight))
                {
                    // Integer division rounds down twice. For a 3440x1440 monitor with a 16x9 unit
                    // and scale 1, 1440 / 9 = 160, giving 2560x1440; with scale 3 it becomes 159,
                    // giving 2544x1431.
                    theMuliply = theCurrentHeight / itsUnitHeight / theFitScale * theFitScale;
                }
                else
                { 
                    theMuliply = theCurrentWidth / itsUnitWidth / theFitScale * theFitScale;
                }
                Screen.SetResolution(itsUnitWidth * theMuliply, itsUnitHeight * theMuliply, true);
            } break;
        }
    }

    /// <summary>
    /// ウィンドウのリサイズ
    /// </summary>
    /// <param name="theValue">ウィンドウサイズ</param>
    public static void ResizeWindow(Vector2Int theValue)
    {
        // Sets a windowed size exactly as given, without enforcing the base aspect; the polling
        // loop then recomputes the correction.
        Screen.SetResolution(theValue.x, theValue.y, false);
    }

    /// <summary>
    /// ウィンドウのリサイズ
    /// </summary>
    public static void ResetWindow()
    {
        Screen.SetResolution(itsBaseWidth, itsBaseHeight, false);
    }
    
    /// <summary>
    /// ウィンドウの調整
    /// </summary>
    /// <param name="theFitScale">倍率</param>
    public static void FitWindow(int theFitScale = 1)
    {
        // 調整が必要かチェック
        if (itsAspectScale != 1f || 1 < theFitScale)
        {
            // 調整用倍率を計算
            int theMuliply = 1f < itsAspectScale ?
                itsCurrentHeight / itsUnitHeight
                :
                itsCurrentWidth / itsUnitWidth;
            // The limiting side is chosen as in FullScreenWindow, and the multiplier is rounded
            // down to a multiple of theFitScale, keeping the fullscreen state. E.g. a 1000x600
            // window with a 16x9 unit has scale 0.9375, so the width limits: 1000 / 16 = 62,
            // giving 992x558.
            theMuliply = theMuliply / theFitScale * theFitScale;

            // 再設定
            Screen.SetResolution(itsUnitWidth * theMuliply, itsUnitHeight * theMuliply, Screen.fullScreen);
        }
    }

    /// <summary>
    /// ウィンドウのフィット状態
    /// </summary>
    /// <param name="theFitScale">倍率</param>
    /// <returns>フィット状態</returns>
    public static bool GetFitState(int theFitScale)
    {
        // True only when the aspect matches the base exactly and, for a scale above 1, both
        // current sides divide evenly by it.
        bool theValue = true;

        // ウィンドウアスペクトで判定
        if (itsAspectScale != 1f)
        {
            // フィットエリアから外れているため否決
            theValue = false;
        }
        else
        {
            // 指定倍率が1より大きければ倍率整合チェックを行う
            if (1 < theFitScale)
            {
                // 現在のウィンドウサイズが倍率で割り切れなければ否決
                if ((0 < itsCurrentWidth % theFitScale) || (0 < itsCurrentHeight % theFitScale))
                {
                    theValue = false;
                }
            }
        }

        return theValue;
    }

    /// <summary>
    /// 最大公約数を求める関数
    /// </summary>
    /// <param name="theValue1">数値１</param>
    /// <param name="theValue2">数値２</param>
    /// <returns>最大公約数</returns>
    private static int GCM(int theValue1, int theValue2)
    {
        int theGCM = 0;
        // Swapping puts the smaller value first, so the modulo below divides the larger value by
        // the smaller.
        if (theValue2 < theValue1)
        {
            int theBuffer = theValue1;  // 入れ替えて
            theValue1 = theValue2;
            theValue2 = theBuffer;
        }

        // ユークリッド互除法で最大公約数
        int theMod = theValue2 % theValue1;
        if (0 < theMod)
        {
            // Euclid's step recurses on the remainder. GCM(1080, 1920) goes 1920 % 1080 = 840,
            // then 240, then 120, and 240 % 120 = 0 returns 120.
            theGCM = ScreenManager.GCM(theMod, theValue1);
        }
        else
        {
            theGCM = theValue1;
        }

        return theGCM;
    }

    public static void SetUpdateDelegate(System.Action theUpdateSignal)
    {
        // Replaces any previous callback rather than adding to it.
        itsUpdateSignal = theUpdateSignal;
    }
}
