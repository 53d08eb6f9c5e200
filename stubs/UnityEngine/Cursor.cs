// Stand-in for Unity's Cursor, written for this project (not Unity's code): prints the cursor set.
namespace UnityEngine
{
    public static class Cursor
    {
        public static void SetCursor(Texture2D theTexture, Vector2 theHotspot, CursorMode theMode) =>
            Player.Print("cursor " + (theTexture == null ? "default" : theTexture.name));
    }
}
