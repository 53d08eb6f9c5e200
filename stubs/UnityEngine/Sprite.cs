// Stand-in for Unity's Sprite, written for this project (not Unity's code): a texture and a rect of it.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType) =>
            new Sprite { texture = theTexture, rect = theRect, name = theTexture.name };

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder) =>
            Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);

        public override string ToString() => $"{texture.name} {rect}".Trim();
    }
}
