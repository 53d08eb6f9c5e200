/*
 * Builds icon sprites once at startup from itsAlphaTexture, gives them to the MenuIcon renderers
 * of the menu balls, puts a GetAudio sprite on the AudioGuide child, and then removes itself.
 * AlphaTextureUtil turns the texture white, taking alpha from its red channel. The result is cut
 * into a 5 by 5 grid of 48-pixel cells, and each ball is given a cell by index. Some balls share a
 * cell, for example 7 for every return ball and 16 for both speech-on balls.
 */
using UnityEngine;

public class MenuSpriteSetup : MonoBehaviour
{
    void Awake()
    {
        // One sprite per grid cell, at index y * 5 + x.
        Sprite[] theSprite = new Sprite[25];


        // Local helper that captures theSprite; theParent must hold a child named theMenuName,
        // which has a MenuIcon child with a SpriteRenderer.
        void SetSprite(Transform theParent, string theMenuName, int theSpriteIndex)
        {
            theParent.Find(theMenuName).
                Find("MenuIcon").
                GetComponent<SpriteRenderer>().
                sprite = theSprite[theSpriteIndex];
        }


        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        // At 60 pixels per unit, a 48-pixel cell is 0.8 world units wide.
        float thePixelsPerUnit = 60f;
        uint theExtrude = 0;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;
        // 48-pixel cells on a 50-pixel pitch leave a 2-pixel border around each icon. The last
        // cell ends at 2 + 4 * 50 + 48 = 250, so the texture must be at least 250 pixels wide and
        // tall.
        Rect theRect = new Rect(2, 2, 48, 48);

        itsBaseTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);
        // The serialized source is dropped once it has been converted; the sprites refer only to
        // itsBaseTexture.
        itsAlphaTexture = null;


        for (int y = 0; y < 5; y++)
        {
            // Sprite rects count texture pixels from the bottom-left, so y = 0 is the bottom row;
            // index 7 gives y = 1, x = 2 and the rect (102, 52, 48, 48).
            theRect.y = 2 + y * 50;
            for (int x = 0; x < 5; x++)
            {
                theRect.x = 2 + x * 50;
                theSprite[y * 5 + x] = Sprite.Create(itsBaseTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);
            }
        }


        Transform theOwnTransform;
        Transform theMainMenuTransform;
        Transform theHelpMenuTransform;
        Transform theStoryMenuTransform;
        Transform theWinSizeMenuTransform;
        Transform theAudioAdjusterTransform;
        Transform thePrefsMenuTransform;


        theOwnTransform = transform;

        theMainMenuTransform = theOwnTransform.Find("MainMenu");

        theHelpMenuTransform = theOwnTransform.Find("HelpMenu");
        theStoryMenuTransform = theOwnTransform.Find("NoteMenu");

        theWinSizeMenuTransform = theOwnTransform.Find("WinSizeMenu");
        theAudioAdjusterTransform = theOwnTransform.Find("AudioAdjuster");
        thePrefsMenuTransform = theOwnTransform.Find("PrefsMenu");


        SetSprite(theMainMenuTransform, "MenuBallNote", 0);
        SetSprite(theMainMenuTransform, "MenuBallHelp", 1);
        SetSprite(theMainMenuTransform, "MenuBallQuit", 2);
        SetSprite(theMainMenuTransform, "MenuBallStart", 3);
        SetSprite(theMainMenuTransform, "MenuBallPrefs", 4);
        SetSprite(theMainMenuTransform, "MenuBallAudio", 5);
        SetSprite(theMainMenuTransform, "MenuBallWinSize", 6);

        SetSprite(theHelpMenuTransform, "MenuBallHelp1", 21);
        SetSprite(theHelpMenuTransform, "MenuBallHelp2", 22);
        SetSprite(theHelpMenuTransform, "MenuBallHelp3", 23);
        SetSprite(theHelpMenuTransform, "MenuBallHelp4", 24);
        SetSprite(theHelpMenuTransform, "MenuBallReturn", 7);

        SetSprite(theStoryMenuTransform, "MenuBallReturn", 7);
        SetSprite(theStoryMenuTransform, "MenuBallNote1", 21);
        SetSprite(theStoryMenuTransform, "MenuBallNote2", 22);

        SetSprite(theWinSizeMenuTransform, "MenuBallSize1", 8);
        SetSprite(theWinSizeMenuTransform, "MenuBallSize2", 9);
        SetSprite(theWinSizeMenuTransform, "MenuBallSize3", 10);
        SetSprite(theWinSizeMenuTransform, "MenuBallSize4", 11);
        SetSprite(theWinSizeMenuTransform, "MenuBallSize5", 12);
        SetSprite(theWinSizeMenuTransform, "MenuBallSize6", 13);
        SetSprite(theWinSizeMenuTransform, "MenuBallReturn", 7);

        SetSprite(thePrefsMenuTransform, "MenuBallSpeechOff", 15);
        SetSprite(thePrefsMenuTransform, "MenuBallSpeechOnF", 16);
        SetSprite(thePrefsMenuTransform, "MenuBallSpeechOnM", 16);
        SetSprite(thePrefsMenuTransform, "MenuBallReturn", 7);

        theAudioAdjusterTransform.
           Find("AudioGuide").
           GetComponent<SpriteRenderer>().
           sprite = GameSpriteProvider.GetAudio();

        // Only this component is destroyed; the sprites and their texture stay in use by the
        // renderers.
        Destroy(this);
    }


    [SerializeField]
    Texture2D itsAlphaTexture;

    Texture2D itsBaseTexture;

}
