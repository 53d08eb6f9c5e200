/*
 * Shows the note sprite for the current page and keeps the menu highlight on the matching ball,
 * index p + 1 for page p. The NoteImage child and the sprite for page 0 are set up on the first
 * SetActive(true). SetPage swaps the sprite only when the page changes.
 */
using UnityEngine;

public class StoryNoteAction : MonoBehaviour
{
    [SerializeField]
    MenuHighlightAction itsMenuHighlight;

    GameObject itsImageObject;
    int itsCurrentPage;

    public void SetActive(bool theValue)
    {
        if (theValue)
        {
            if (!itsImageObject)
            {
                itsImageObject = transform.Find("NoteImage").gameObject;
                itsImageObject.GetComponent<UnityEngine.UI.Image>().sprite = HelpSpriteProvider.GetNoteSprite()[itsCurrentPage];
            }
            itsImageObject.SetActive(true);
            itsMenuHighlight.SetHighlight(itsCurrentPage + 1);
        }
        else
        {
            // Needs an earlier SetActive(true), since that is where itsImageObject is found.
            itsImageObject.SetActive(false);
        }
    }


    /// <summary>
    /// A page change needs the image found by an earlier SetActive(true); asking for the same page
    /// only refreshes the highlight.
    /// </summary>
    public void SetPage(int thePage)
    {
        if (thePage != itsCurrentPage)
        {
            itsCurrentPage = thePage;
            itsImageObject.GetComponent<UnityEngine.UI.Image>().sprite = HelpSpriteProvider.GetNoteSprite()[itsCurrentPage];
        }
        itsMenuHighlight.SetHighlight(itsCurrentPage + 1);
    }

}
