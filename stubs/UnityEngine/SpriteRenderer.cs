// Stand-in for Unity's SpriteRenderer, written for this project (not Unity's code).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        internal override string Draw() => sprite == null ? null : "sprite " + sprite;
    }
}
