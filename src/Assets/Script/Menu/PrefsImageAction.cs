/*
 * Shows one sprite from HelpSpriteProvider.GetGuideSprite on the PrefsImage child; the child and
 * the sprites are looked up on the first ShowImage.
 */
using UnityEngine;

public class PrefsImageAction : MonoBehaviour
{
    GameObject itsImageObject;
    Sprite[] itsSprites;

    public void ShowImage(int theIndex)
    {
        if (!itsImageObject)
        {
            itsImageObject = transform.Find("PrefsImage").gameObject;
            itsSprites = HelpSpriteProvider.GetGuideSprite();
        }
        itsImageObject.GetComponent<UnityEngine.UI.Image>().sprite = itsSprites[theIndex];
        itsImageObject.SetActive(true);
    }


    /// <summary>
    /// ShowImage must have run once, since itsImageObject is only found there.
    /// </summary>
    public void HideImage()
    {
        itsImageObject.SetActive(false);
    }

}
