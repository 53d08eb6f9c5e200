/*
 * Returns a new RGBA32 texture without mipmaps, the same size as the input, where every pixel is
 * white and its alpha is the inverted red channel of the input.
 */
using UnityEngine;

public class AlphaTextureUtil
{
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        Texture2D theWhiteTexture;
        theWhiteTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);

        Color32[] theAlphaColor;
        // GetPixels32 requires the source texture to be readable.
        theAlphaColor = theAlphaTexture.GetPixels32();
        int theLength;
        theLength = theAlphaColor.Length;

        Color32 theBaseColor;
        theBaseColor = new Color32(255, 255, 255, 255);
        for (int i = 0; i < theLength; i++)
        {
            // Red 0 gives alpha 255, red 255 gives 0 and red 64 gives 191; green, blue and the
            // source alpha are ignored.
            theBaseColor.a = (byte)(255 - theAlphaColor[i].r);
            theAlphaColor[i] = theBaseColor;
        }
        theWhiteTexture.SetPixels32(theAlphaColor);

        theWhiteTexture.Apply();

        return theWhiteTexture;
    }

}
