/*
 * Passes mouse events from an outside caller on to this GameObject. Until SetDelegate is called,
 * it uses SendMessage with the names MouseClick, MouseStay, MouseEnter, MouseExit and MouseHold;
 * after that it calls the stored delegates instead. The serialized flags gate the stay, enter/exit
 * and hold events in both modes, and SetDelegate can clear these flags but never set them.
 * MouseOver and MouseIn also hand the configured target type back to the caller.
 */
using System;
using UnityEngine;

//------------------------------------------------------------------------------
// マウスクリックメッセージの受信
//------------------------------------------------------------------------------
public class MouseClickReceiver : MonoBehaviour
{
    /// <summary>
    /// This one flag gates both MouseIn and MouseOut.
    /// </summary>
    [SerializeField]
    private bool            isEnterMessageEnable;
    [SerializeField]
    private bool            isStayMessageEnable;
    [SerializeField]
    private bool            isRightClickEnable;
    [SerializeField]
    private bool            isHoldMessageEnable;
    [SerializeField]
    private int             itsTargetType;
    
    // メンバ変数
    bool                    isUseDelegate;
    Action<int>             itsMouseClickSignal;
    Action                  itsMouseStaySignal;
    Action<bool>            itsMouseEnterSignal;
    Action<int>             itsMouseHoldSignal;

//------------------------------------------------------------------------------
// シグナルの設定
//------------------------------------------------------------------------------
    public void SetDelegate(Action<int> theMouseClickSignal, Action theMouseStaySignal, Action<bool> theMouseEnterSignal, Action<int> theMouseHoldSignal)
    {
        // A missing click delegate is replaced by an empty one rather than switched off, because
        // clicks have no flag. MouseButton can then call it without a null check.
        if (theMouseClickSignal == null)
        {
            itsMouseClickSignal = new Action<int>(DummyAction);
        }
        else
        {
            itsMouseClickSignal = theMouseClickSignal;
        }

        // A missing delegate switches its event off, and because the same flag gates SendMessage,
        // that event stays silent in both modes. A delegate passed while its flag is already false
        // is stored but not called.
        if (theMouseStaySignal == null)
        {
            isStayMessageEnable = false;
        }
        else
        {
            itsMouseStaySignal = theMouseStaySignal;
        }

        if (theMouseEnterSignal == null)
        {
            isEnterMessageEnable = false;
        }
        else
        {
            itsMouseEnterSignal = theMouseEnterSignal;
        }

        if (theMouseHoldSignal == null)
        {
            isHoldMessageEnable = false;
        }
        else
        {
            itsMouseHoldSignal = theMouseHoldSignal;
        }

        // This class never resets the flag, so once delegates are set, the SendMessage path is not
        // used again.
        isUseDelegate = true;
    }

//------------------------------------------------------------------------------
// クリック時メッセージ送信
//------------------------------------------------------------------------------
    public void MouseButton(int theButton)
    {
        // Buttons 0 and 10 always pass, and any other value passes only when isRightClickEnable is
        // set. For example, button 1 with the flag off sends nothing.
        if ((theButton == 0) || (theButton == 10) || isRightClickEnable)
        {
            if (isUseDelegate)
            {
                itsMouseClickSignal(theButton);
            }
            else
            {
                SendMessage("MouseClick", theButton, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

//------------------------------------------------------------------------------
// 内部判定メッセージ送信
//------------------------------------------------------------------------------
    public int MouseOver()
    {
        if (isStayMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseStaySignal();
            }
            else
            {
                SendMessage("MouseStay", SendMessageOptions.DontRequireReceiver);
            }
        }
        // The target type is returned even when no message is sent, so the caller can read it on
        // every hover call.
        return itsTargetType;
    }

//------------------------------------------------------------------------------
// 侵入メッセージ送信
//------------------------------------------------------------------------------
    public int MouseIn()
    {
        if (isEnterMessageEnable)
        {
            if (isUseDelegate)
            {
                // In delegate mode, entry and exit share one callback, told apart by true here and
                // false in MouseOut. In message mode they use two separate message names.
                itsMouseEnterSignal(true);
            }
            else
            {
                SendMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
            }
        }
        return itsTargetType;
    }

//------------------------------------------------------------------------------
// 退出メッセージ送信
//------------------------------------------------------------------------------
    public void MouseOut()
    {
        if (isEnterMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseEnterSignal(false);
            }
            else
            {
                SendMessage("MouseExit", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

//------------------------------------------------------------------------------
// ホールドメッセージ送信
//------------------------------------------------------------------------------
    public void MouseHold(int theButton)
    {
        if (isHoldMessageEnable)
        {
            if (isUseDelegate)
            {
                itsMouseHoldSignal(theButton);
            }
            else
            {
                SendMessage("MouseHold", theButton, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

//------------------------------------------------------------------------------
// 形番の設定
//------------------------------------------------------------------------------
    public void SetTargetType(int theValue)
    {
        // Changes the value that later MouseOver, MouseIn and RefTargetType calls return.
        itsTargetType = theValue;
    }
    
//------------------------------------------------------------------------------
// 形番の読出し
//------------------------------------------------------------------------------
    public int RefTargetType()
    {
        return itsTargetType;
    }

//------------------------------------------------------------------------------
// デフォルトデリゲート
//------------------------------------------------------------------------------
    void DummyAction(int theValue)
    {
    }
}
