/*
 * Offers five fixed window sizes plus full screen and keeps the menu highlight on the one that
 * matches the screen. Index 0 to 4 is a table entry, 5 is full screen, and -1 is a window size not
 * in the table, which leaves the highlight as it was. SetCurrentIndex reads the state from
 * ScreenManager when the setting opens and whenever ScreenManager calls the delegate registered in
 * Awake. ChangeWinSize applies a choice and highlights it.
 */
using UnityEngine;

public class WinSizeSetting : MonoBehaviour
{
    [SerializeField]
    MenuHighlightAction itsMenuHighlight;

    Vector2Int[] itsWindowSizeTable = new Vector2Int[5];
    int itsCurrentIndex;

    void Awake()
    {
        // All sizes are 16:10 and grow by 160 by 100.
        itsWindowSizeTable[0] = new Vector2Int(640, 400);
        itsWindowSizeTable[1] = new Vector2Int(800, 500);
        itsWindowSizeTable[2] = new Vector2Int(960, 600);
        itsWindowSizeTable[3] = new Vector2Int(1120, 700);
        itsWindowSizeTable[4] = new Vector2Int(1280, 800);

        ScreenManager.SetUpdateDelegate(SizeChanged);
    }


    public void OpenSetting()
    {
        SetCurrentIndex();
        GetComponent<PrefsImageAction>().ShowImage(2);
    }


    void SetCurrentIndex()
    {
        Vector2Int theScreenSize = ScreenManager.GetCurrentSize();

        if (ScreenManager.RefFullScreen())
        {
            itsCurrentIndex = 5;
        }
        else
        {
            itsCurrentIndex = -1;

            // The sizes are distinct, so at most one entry matches.
            for (int i = 0; i < 5; i++)
            {
                if (theScreenSize == itsWindowSizeTable[i])
                {
                    itsCurrentIndex = i;
                }
            }
        }

        if (0 <= itsCurrentIndex)
        {
            itsMenuHighlight.SetHighlight(itsCurrentIndex);
        }
    }


    public void CloseSetting()
    {
        GetComponent<PrefsImageAction>().HideImage();
    }


    public void ChangeWinSize(int theIndex)
    {
        if (theIndex != itsCurrentIndex)
        {
            // In the editor the resize is only logged, yet itsCurrentIndex still changes as if it
            // had been applied.
            if (Application.isEditor)
            {
                print("Resize Window " + itsCurrentIndex + " to " + theIndex);
            }
            else
            {
                // Any index from 5 up selects full screen.
                if (theIndex < 5)
                {
                    ScreenManager.ResizeWindow(itsWindowSizeTable[theIndex]);
                }
                else
                {
                    ScreenManager.FullScreenWindow(1);
                }
            }

            itsCurrentIndex = theIndex;
        }

        if (0 <= itsCurrentIndex)
        {
            itsMenuHighlight.SetHighlight(itsCurrentIndex);
        }
    }


    void SizeChanged()
    {
        SetCurrentIndex();
    }

}
