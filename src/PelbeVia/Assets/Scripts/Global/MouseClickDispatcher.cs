using System;
using UnityEngine;

//------------------------------------------------------------------------------
// マウスクリックメッセージのディスパッチャー
//------------------------------------------------------------------------------
public class MouseClickDispatcher : MonoBehaviour 
{
    [SerializeField]
    private Camera                  itsCamera2D;
    [SerializeField]
    private Camera                  itsCamera3D;
    [SerializeField]
    private bool                    is3dEnable;
    [SerializeField]
    private bool                    isStayMessageEnable;
    [SerializeField]
    private bool                    isHoldMessageEnable;

    [SerializeField]
    private MouseCursorManager      itsMouseCursorManager;      // カーソルの管理
    
    // メンバ変数
    private Camera                  itsCamera;
    private MouseClickReceiver      itsCurrentReceiver;         // 現在マウスカーソルが入っているレシーバー（クリック送信用）
    private readonly Rect           itsUnitRect = new Rect(0f, 0f, 1f, 1f);
    private readonly Vector2        itsZeroVector = Vector2.zero;

    private int                     itsTargetType = -1;          // 現在のマウスカーソルの形の番号
    private Vector3                 itsMousePosition = new Vector3(-1f, -1f ,0f);    // クリック時のマウス座標
    private float                   itsMouseTime;               // クリック時の時刻
    private int                     itsHoldButton = -1;         // ホールド中のマウスボタン
    private MouseClickReceiver      itsHoldReceiver;            // ホールド中のマウスレシーバー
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
            MouseClickReceiver      itsReceiver = null;

            Vector3 itsMousePos = Input.mousePosition;
            Vector2 itsMousePos2 = itsCamera.ScreenToViewportPoint(itsMousePos);

            // カメラの内外チェック
            if (itsUnitRect.Contains(itsMousePos2))
            {
                RaycastHit2D    its2DHit;
                 
                // 2Dオブジェクトの衝突判定
                its2DHit = Physics2D.Raycast(itsCamera2D.ScreenToWorldPoint(Input.mousePosition), itsZeroVector);
                if (its2DHit.collider)
                {
                    itsReceiver = its2DHit.collider.GetComponent<MouseClickReceiver>();
                }
                else
                {
                    // 3D
                    Vector3         itsMousePosition = itsCamera3D.ScreenToWorldPoint(Input.mousePosition);
                    RaycastHit      its3DHit;
                    if (is3dEnable && Physics.Raycast(itsMousePosition, itsCamera3D.transform.forward, out its3DHit, 30.0f))
                    {
                        if (its3DHit.collider)
                        {
                            itsReceiver = its3DHit.collider.GetComponent<MouseClickReceiver>();
                        }
                        else
                        {
                            itsReceiver = null;
                        }
                    }
                    else
                    {
                        itsReceiver = null;
                    }
                }
            }
            else
            {
                itsReceiver = null;
            }

            if (itsReceiver)
            {
                if (itsCurrentReceiver)
                {
                    if (itsReceiver != itsCurrentReceiver)
                    {
                        itsCurrentReceiver.MouseOut();
                        itsCurrentReceiver = itsReceiver;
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
                    itsCurrentReceiver = itsReceiver;
                    SetTargetType(itsCurrentReceiver.MouseIn());
                    itsStayFlag = false;
                }

                int itsButton;
                if (Input.GetMouseButtonDown(0))
                {
                    itsButton = 0;
                }
                else if (Input.GetMouseButtonDown(1))
                {
                    itsButton = 1;
                }
                else
                {
                    itsButton = -1;
                }

                if (0 <= itsButton)
                {
                    float       itsTime = Time.time;
                    if ((itsTime < itsMouseTime + 0.5f) && (itsStayFlag))
                    {
                        if ((itsMousePos - itsMousePosition).magnitude < 3f)
                        {
                            itsButton += 10;
                        }
                    }

                    itsReceiver.MouseButton(itsButton);
                    itsMousePosition = itsMousePos;
                    itsMouseTime = itsTime;
                    itsStayFlag = true;
                    itsHoldButton = itsButton;
                    itsHoldReceiver = itsReceiver;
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
        itsTypeChangeSignal = theDelegate;
    }

//------------------------------------------------------------------------------
// ゲームループ動作中フラグ設定
//------------------------------------------------------------------------------
    public void SetActive(bool theValue)
    {
        isActive = theValue;
    }
}
