/*
 * While active, finds the MouseClickReceiver under the mouse each frame, first by a 2D physics
 * raycast and then, if enabled, by a 3D one. It drives that receiver with enter, leave, over,
 * click, double-click and hold messages. It tracks both the receiver under the cursor and the
 * receiver holding a pressed button, which can differ once the cursor moves off. The cursor shape
 * number that receivers return goes to MouseCursorManager and to an optional change callback.
 */
using System;
using UnityEngine;

//------------------------------------------------------------------------------
// マウスクリックメッセージのディスパッチャー
//------------------------------------------------------------------------------
public class MouseClickDispatcher : MonoBehaviour 
{
    /// <summary>
    /// Cameras for the 2D and 3D raycasts; when left empty, both fall back to Camera.main in Start.
    /// </summary>
    [SerializeField]
    private Camera                  itsCamera2D;
    [SerializeField]
    private Camera                  itsCamera3D;
    /// <summary>
    /// Enables the 3D raycast, which runs only when the 2D raycast finds nothing.
    /// </summary>
    [SerializeField]
    private bool                    is3dEnable;
    /// <summary>
    /// Enables MouseOver on every frame the cursor stays on the same receiver.
    /// </summary>
    [SerializeField]
    private bool                    isStayMessageEnable;
    /// <summary>
    /// Enables MouseHold on every frame a button pressed on a receiver stays down.
    /// </summary>
    [SerializeField]
    private bool                    isHoldMessageEnable;

    [SerializeField]
    private MouseCursorManager      itsMouseCursorManager;      // カーソルの管理
    
    // メンバ変数
    private Camera                  itsCamera;
    private MouseClickReceiver      itsCurrentReceiver;         // 現在マウスカーソルが入っているレシーバー（クリック送信用）
    private readonly Rect           itsUnitRect = new Rect(0f, 0f, 1f, 1f);
    private readonly Vector2        itsZeroVector = Vector2.zero;

    /// <summary>
    /// Starts at -1, so Start's SetTargetType(0) always counts as a change and pushes the initial
    /// cursor.
    /// </summary>
    private int                     itsTargetType = -1;          // 現在のマウスカーソルの形の番号
    /// <summary>
    /// Position and time of the last press, compared against the next press to detect a double
    /// click.
    /// </summary>
    private Vector3                 itsMousePosition = new Vector3(-1f, -1f ,0f);    // クリック時のマウス座標
    private float                   itsMouseTime;               // クリック時の時刻
    /// <summary>
    /// Button code of the last press, including the +10 double-click offset, or -1 when nothing is
    /// held.
    /// </summary>
    private int                     itsHoldButton = -1;         // ホールド中のマウスボタン
    private MouseClickReceiver      itsHoldReceiver;            // ホールド中のマウスレシーバー
    /// <summary>
    /// True once a button has been pressed since the cursor entered the current receiver; a double
    /// click needs it, so the first click after entering never counts as one.
    /// </summary>
    private bool                    itsStayFlag;

    private bool                    isActive;                   // ゲームループ動作中

    private Action<int>             itsTypeChangeSignal;

//------------------------------------------------------------------------------
// 初期化
//------------------------------------------------------------------------------
    void Awake()
    {
        if (itsMouseCursorManager == null)
        {
            itsMouseCursorManager = GetComponent<MouseCursorManager>();
        }

        // An empty default lets SetTargetType call the callback without a null check.
        itsTypeChangeSignal = new Action<int>(DummyDelegate);
    }

//------------------------------------------------------------------------------
// カメラの指定
//------------------------------------------------------------------------------
    void Start()
    {
        itsCamera = Camera.main;

        if (itsCamera2D == null)
        {
            itsCamera2D = itsCamera;
        }

        if (itsCamera3D == null)
        {
            itsCamera3D = itsCamera;
        }

        SetTargetType(0);
    }
    
//------------------------------------------------------------------------------
// クリック対象の探索
//------------------------------------------------------------------------------
    void Update()
    {
        if (isActive)
        {
            MouseClickReceiver      theReceiver = null;

            Vector3 theMousePosition = Input.mousePosition;
            // The in-view check uses the main camera's viewport, 0 to 1 on both axes, even when
            // separate 2D and 3D cameras are set.
            Vector2 theViewportPosition = itsCamera.ScreenToViewportPoint(theMousePosition);

            // カメラの内外チェック
            if (itsUnitRect.Contains(theViewportPosition))
            {
                RaycastHit2D    the2DHit;
                 
                // 2Dオブジェクトの衝突判定
                the2DHit = Physics2D.Raycast(itsCamera2D.ScreenToWorldPoint(Input.mousePosition), itsZeroVector);
                // A zero-direction 2D raycast reports the collider at the mouse's world point; if
                // that collider has no MouseClickReceiver there is no receiver, and the 3D test is
                // skipped.
                if (the2DHit.collider)
                {
                    theReceiver = the2DHit.collider.GetComponent<MouseClickReceiver>();
                }
                else
                {
                    // 3D
                    Vector3         theWorldPosition = itsCamera3D.ScreenToWorldPoint(Input.mousePosition);
                    RaycastHit      the3DHit;
                    // The 3D ray starts at the mouse's world point and runs along the 3D camera's
                    // forward axis for at most 30 units.
                    if (is3dEnable && Physics.Raycast(theWorldPosition, itsCamera3D.transform.forward, out the3DHit, 30.0f))
                    {
                        if (the3DHit.collider)
                        {
                            theReceiver = the3DHit.collider.GetComponent<MouseClickReceiver>();
                        }
                        else
                        {
                            theReceiver = null;
                        }
                    }
                    else
                    {
                        theReceiver = null;
                    }
                }
            }
            else
            {
                theReceiver = null;
            }

            if (theReceiver)
            {
                if (itsCurrentReceiver)
                {
                    // On a switch, the old receiver gets MouseOut before the new one's MouseIn,
                    // whose return value becomes the cursor type.
                    if (theReceiver != itsCurrentReceiver)
                    {
                        itsCurrentReceiver.MouseOut();
                        itsCurrentReceiver = theReceiver;
                        SetTargetType(itsCurrentReceiver.MouseIn());
                        itsStayFlag = false;
                    }
                    else if (isStayMessageEnable)
                    {
                        itsCurrentReceiver.MouseOver();
                    }
                }
                else
                {
                    itsCurrentReceiver = theReceiver;
                    SetTargetType(itsCurrentReceiver.MouseIn());
                    itsStayFlag = false;
                }

                int theButton;
                // The left button is checked first, so if both buttons go down in the same frame
                // only 0 is sent.
                if (Input.GetMouseButtonDown(0))
                {
                    theButton = 0;
                }
                else if (Input.GetMouseButtonDown(1))
                {
                    theButton = 1;
                }
                else
                {
                    theButton = -1;
                }

                if (0 <= theButton)
                {
                    float       theTime = Time.time;
                    // A press counts as a double click if it comes within 0.5 s and 3 pixels of
                    // the previous press during the same stay. For example, a second left press
                    // 0.3 s later and 1 pixel away sends 10; a right double click sends 11.
                    if ((theTime < itsMouseTime + 0.5f) && (itsStayFlag))
                    {
                        if ((theMousePosition - itsMousePosition).magnitude < 3f)
                        {
                            theButton += 10;
                        }
                    }

                    theReceiver.MouseButton(theButton);
                    itsMousePosition = theMousePosition;
                    itsMouseTime = theTime;
                    itsStayFlag = true;
                    itsHoldButton = theButton;
                    itsHoldReceiver = theReceiver;
                }
                else if (0 <= itsHoldButton)
                {
                    if (Input.GetMouseButton(itsHoldButton % 10))
                    {
                        if (isHoldMessageEnable)
                        {
                            itsHoldReceiver.MouseHold(itsHoldButton);
                        }
                    }
                    else
                    {
                        itsHoldButton = -1;
                        itsHoldReceiver = null;
                    }
                }
                
                // Refreshed every frame so a receiver can change its cursor while the mouse stays
                // on it.
                SetTargetType(itsCurrentReceiver.RefTargetType());
            }
            else
            {
                // マウスカーソルをレシーバーから外れている
                if (itsCurrentReceiver)
                {
                    itsCurrentReceiver.MouseOut();
                    SetTargetType(0);
                    itsCurrentReceiver = null;
                    itsStayFlag = false;
                }

                // Hold messages continue after the cursor leaves every receiver, until the button
                // is released.
                if (0 <= itsHoldButton)
                {
                    if (Input.GetMouseButton(itsHoldButton % 10))
                    {
                        if (isHoldMessageEnable)
                        {
                            itsHoldReceiver.MouseHold(itsHoldButton);
                        }
                    }
                    else
                    {
                        itsHoldButton = -1;
                        itsHoldReceiver = null;
                    }
                }
            }
        }
        else
        {
            // Inactive frames only release the current receiver; the hold state is left as it is.
            if (itsCurrentReceiver)
            {
                itsCurrentReceiver.MouseOut();
                SetTargetType(0);
                itsCurrentReceiver = null;
            }
        }
    }

//------------------------------------------------------------------------------
// 形の設定
//------------------------------------------------------------------------------
    void SetTargetType(int theType)
    {
        // Only a real change reaches the cursor manager and the callback.
        if (theType != itsTargetType)
        {
            itsTargetType = theType;
            if (itsMouseCursorManager != null) {
                itsMouseCursorManager.SetCursor(itsTargetType);
            }
            itsTypeChangeSignal(itsTargetType);
        }
    }
    
//------------------------------------------------------------------------------
// 現在のマウスの形を返す
//------------------------------------------------------------------------------
    public int RefTargetType()
    {
        return itsTargetType;
    }
    
//------------------------------------------------------------------------------
// 形設定用デリゲート
//------------------------------------------------------------------------------
    void DummyDelegate(int theType)
    {
    }

    public void SetTypeChangeDelegate(Action<int> theDelegate)
    {
        // Replaces the default empty callback; the new one is called with each new cursor type
        // number.
        itsTypeChangeSignal = theDelegate;
    }

//------------------------------------------------------------------------------
// ゲームループ動作中フラグ設定
//------------------------------------------------------------------------------
    public void SetActive(bool theValue)
    {
        // Starts false, so nothing is dispatched until this is called with true.
        isActive = theValue;
    }
}
