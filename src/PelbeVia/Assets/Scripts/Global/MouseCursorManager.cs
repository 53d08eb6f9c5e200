/*
 * Switches the hardware cursor to one of several serialized textures, or back to the system cursor
 * when the index is negative. The texture set is chosen once, on the first call: the Windows array
 * when running as a Windows player, and itsCursorM otherwise.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// マウスカーソルの管理
//------------------------------------------------------------------------------
public class MouseCursorManager : MonoBehaviour
{
    [SerializeField]
    private Texture2D[]     itsCursorM;     // Cursor Texture
    [SerializeField]
    private Texture2D[]     itsCursorW;     // Cursor Texture for Windows
    [SerializeField]
    private Vector2[]       itsHotspot;     // マウスポインターのカーソルがエミュレートする点

    private Texture2D[]     itsCursor;
    private int             itsCursorCount;

    /// <summary>
    /// Starting at -1 means a first call with -1 changes nothing, since the system cursor is
    /// assumed to be showing.
    /// </summary>
    private int             itsCurrentCursor = -1;  // 現在のカーソル番
    private readonly Vector2 itsDefaultHotspot = new Vector2(0f, 0f);
    private readonly CursorMode itsCursorMode = CursorMode.Auto;

//------------------------------------------------------------------------------
// カーソルの設定
//------------------------------------------------------------------------------
    public void SetCursor(int theCursorIndex)
    {
        if (itsCursorCount == 0)
        {
            // The count comes from itsCursorM, so itsCursorW and itsHotspot must be at least as
            // long.
            itsCursorCount = itsCursorM.Length;
            itsCursor = new Texture2D[itsCursorCount];

            for (int i=0; i<itsCursorCount; i++)
            {
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    itsCursor[i] = itsCursorW[i];
                }
                else
                {
                    itsCursor[i] = itsCursorM[i];
                }
            }
        }

        // Repeating the current index skips Cursor.SetCursor, so the same cursor is not applied
        // again on every call.
        if (theCursorIndex != itsCurrentCursor)
        {
            itsCurrentCursor = theCursorIndex;

            if (0 <= itsCurrentCursor)
            {
                Cursor.SetCursor(itsCursor[itsCurrentCursor], itsHotspot[itsCurrentCursor], itsCursorMode);
            }
            else
            {
                Cursor.SetCursor(null, itsDefaultHotspot, itsCursorMode); // SystemCursor
            }
        }
    }
}
