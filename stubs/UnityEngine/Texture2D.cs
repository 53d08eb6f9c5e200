// Stand-in for Unity's Texture2D, written for this project (not Unity's code): a blank
// picture of a size whose pixels can be read and written; nothing is drawn.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        private Color32[] itsPixels;

        public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color32[theWidth * theHeight];
        }

        public int width { get; }

        public int height { get; }

        public Color32[] GetPixels32() => (Color32[])itsPixels.Clone();

        public void SetPixels32(Color32[] thePixels) { itsPixels = (Color32[])thePixels.Clone(); }

        public void Apply() { }
    }
}
