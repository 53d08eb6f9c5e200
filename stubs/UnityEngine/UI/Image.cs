// Stand-in for Unity's UI Image, written for this project (not Unity's code).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        internal override string Draw() => "image " + (sprite == null ? "blank" : sprite.ToString()) + Alpha;
    }
}
