/*
 * Runs five menu panels, found by child name, and hooks every menu ball in them to two callbacks:
 * MenuAim reports what is pointed at and MenuHit reports a choice. Only one panel is open at a
 * time. ShowMenu opens a panel only when none is open. MenuHit closes the open panel, clears aim
 * and highlight, and after 0.2 s passes the ball's index to the delegate given through
 * SetDelegate. Aim is latched into itsTempAim and applied once per frame by Update, which forwards
 * changes to itsMenuInfo. itsMenuGuide is shown with each panel until the first accepted hit, then
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Panels indexed by the int value of MenuSetType and filled in Awake, so the array must have a
    /// slot for each MenuSetType value used there.
    /// </summary>
    GameObject[] itsMenuSet = new GameObject[5];
    /// <summary>
    /// Index of the open panel, or -1 when none is open; while it is -1 hits are ignored, and while
    /// it is set ShowMenu is ignored.
    /// </summary>
    int itsActiveSet = -1;
    /// <summary>
    /// Aim reported since the last Update, or -1; Update consumes it and resets it each frame.
    /// </summary>
    int itsTempAim = -1;
    /// <summary>
    /// Aim last sent to itsMenuInfo, or -1 for none.
    /// </summary>
    int itsCurrentAim = -1;
    MenuHighlightAction itsHighlight;
    /// <summary>
    /// True until the first accepted hit; while true, every ShowMenu also shows the guide.
    /// </summary>
    bool itsInitFlag = true;
    [SerializeField]
    MenuGuideAction itsMenuGuide;
    [SerializeField]
    MenuInfoManager itsMenuInfo;
    /// <summary>
    /// Receives the hit ball's index after the delay; it must be set through SetDelegate before any
    /// hit is accepted.
    /// </summary>
    System.Action<int> itsMenuHitSignal;

    /// <summary>
    /// Child names here must match the scene hierarchy exactly; for a missing child Find returns
    /// null and the chained call throws.
    /// </summary>
    void Awake()
    {
        Transform theOwnTransform;
        Transform theMainMenuTransform;
        Transform theHelpMenuTransform;
        Transform theStoryMenuTransform;
        Transform theWinSizeMenuTransform;
        Transform thePrefsMenuTransform;

        theOwnTransform = transform;

        theMainMenuTransform = theOwnTransform.Find("MainMenu");

        theHelpMenuTransform = theOwnTransform.Find("HelpMenu");
        theStoryMenuTransform = theOwnTransform.Find("NoteMenu");

        theWinSizeMenuTransform = theOwnTransform.Find("WinSizeMenu");
        thePrefsMenuTransform = theOwnTransform.Find("PrefsMenu");


        // Every ball gets the same two callbacks, so the int each one passes is all that tells the
        // balls apart.
        theMainMenuTransform.
            Find("MenuBallNote").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallHelp").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallQuit").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallStart").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallPrefs").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallAudio").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theMainMenuTransform.
            Find("MenuBallWinSize").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);

        theHelpMenuTransform.
            Find("MenuBallHelp1").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theHelpMenuTransform.
            Find("MenuBallHelp2").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theHelpMenuTransform.
            Find("MenuBallHelp3").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theHelpMenuTransform.
            Find("MenuBallHelp4").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theHelpMenuTransform.
            Find("MenuBallReturn").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);

        theStoryMenuTransform.
            Find("MenuBallReturn").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theStoryMenuTransform.
            Find("MenuBallNote1").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theStoryMenuTransform.
            Find("MenuBallNote2").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);


        theWinSizeMenuTransform.
            Find("MenuBallSize1").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallSize2").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallSize3").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallSize4").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallSize5").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallSize6").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        theWinSizeMenuTransform.
            Find("MenuBallReturn").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);

        thePrefsMenuTransform.
            Find("MenuBallSpeechOff").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        thePrefsMenuTransform.
            Find("MenuBallSpeechOnF").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        thePrefsMenuTransform.
            Find("MenuBallSpeechOnM").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);
        thePrefsMenuTransform.
            Find("MenuBallReturn").
            GetComponent<MenuBallController>().
            SetDelegate(MenuHit, MenuAim);


        itsMenuSet[(int)MenuSetType.MainMenu] = theMainMenuTransform.gameObject;
        itsMenuSet[(int)MenuSetType.HelpMenu] = theHelpMenuTransform.gameObject;
        itsMenuSet[(int)MenuSetType.StoryMenu] = theStoryMenuTransform.gameObject;
        itsMenuSet[(int)MenuSetType.WinSizeMenu] = theWinSizeMenuTransform.gameObject;
        itsMenuSet[(int)MenuSetType.PrefsMenu] = thePrefsMenuTransform.gameObject;

        itsHighlight = theOwnTransform.Find("MenuHighlight").GetComponent<MenuHighlightAction>();
    }


    /// <summary>
    /// Aim holds only while MenuAim is called again between frames: a frame with no report finds
    /// itsTempAim at -1 and clears the aim. A repeated report of the same index makes no SetInfo
    /// call.
    /// </summary>
    void Update()
    {
        if (0 <= itsTempAim) // Aiming
        {
            if (itsTempAim != itsCurrentAim)
                ChangeAim(itsTempAim); // Update Menu
            // Reset, so the aim must be reported again before the next Update to stay.
            itsTempAim = -1;
        }
        else
        {
            if (0 <= itsCurrentAim) // Clear Aiming
                ChangeAim(-1);
        }
    }


    void MenuHit(int theMenuIndex)
    {
        // Ignored when no panel is open; this also drops further hits during the 0.2 s delay,
        // because the panel is already closed.
        if (0 <= itsActiveSet)
        {
            itsMenuSet[itsActiveSet].SetActive(false);
            itsActiveSet = -1;
            itsHighlight.ClearHighlight();

            if (itsInitFlag) // initial hit
            {
                itsInitFlag = false;
                itsMenuGuide.DestroyMenuGuide();
            }

            // Clears the aim at once instead of waiting for Update to notice there are no reports.
            ChangeAim(-1);
            StartCoroutine(MenuHitSequence(theMenuIndex));
        }
    }


    /// <summary>
    /// WaitForSeconds counts scaled time, so the signal comes 0.2 s of game time after the hit.
    /// </summary>
    IEnumerator MenuHitSequence(int theMenuIndex)
    {
        yield return new WaitForSeconds(0.2f);
        itsMenuHitSignal(theMenuIndex);
    }


    void MenuAim(int theIndex) { itsTempAim = theIndex; }


    /// <summary>
    /// The single path for aim changes; -1 is also passed on to SetInfo to clear it.
    /// </summary>
    void ChangeAim(int theIndex)
    {
        itsCurrentAim = theIndex;
        itsMenuInfo.SetInfo(theIndex);
    }


    /// <summary>
    /// theSetIndex must be a valid index into itsMenuSet (0 to 4); a call while a panel is open
    /// does nothing.
    /// </summary>
    public void ShowMenu(int theSetIndex)
    {
        if (itsActiveSet < 0)
        {
            itsActiveSet = theSetIndex;
            itsMenuSet[itsActiveSet].SetActive(true);
            if (itsInitFlag) // initial view
            {
                itsMenuGuide.ShowMenuGuide();
            }
        }
    }


    public void QuitMenu()
    {
        itsMenuInfo.GameQuit();
    }


    public void SetDelegate(System.Action<int> theMenuHitSignal) { itsMenuHitSignal = theMenuHitSignal; }

}
