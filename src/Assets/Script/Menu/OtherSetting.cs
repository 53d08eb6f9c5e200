/*
 * Keeps the narrator setting in PlayerPrefs and passes it to the game timer and the audio player;
 * -1 turns speech off, and 0 or more selects a narrator type. Start loads the setting, SetSpeech
 * changes and saves it, and OpenSetting shows the prefs image and highlights the matching ball.
 */
using UnityEngine;

public class OtherSetting : MonoBehaviour
{
    readonly string itsPrefsKey = "UserPrefs_NarratorType";
    /// <summary>
    /// Older key that holds only on or off; it is read as a fallback and updated on every save.
    /// </summary>
    readonly string itsOldPrefsKey = "UserPrefs_CountDown";

    [SerializeField]
    GameTimer itsGameTimer;
    [SerializeField]
    AudioClipPlayer itsAudioPlayer;
    [SerializeField]
    MenuHighlightAction itsMenuHighlight;

    int itsNarratorType;

    void Start()
    {
        // -2 marks a missing key, because -1 is a stored value meaning off. When the key is
        // missing, the old key's value 1 (also its default) maps to type 0, and any other value
        // maps to off.
        itsNarratorType = PlayerPrefs.GetInt(itsPrefsKey, -2);
        if (itsNarratorType < -1) itsNarratorType = (PlayerPrefs.GetInt(itsOldPrefsKey, 1) == 1) ? 0 : -1;
        NarratorTypeChanged();
    }


    void NarratorTypeChanged()
    {
        if (0 <= itsNarratorType)
        {
            itsGameTimer.SetSpeech(true);
            itsAudioPlayer.SetNarratorType(itsNarratorType);
        }
        else
        {
            itsGameTimer.SetSpeech(false);
        }
    }


    public void OpenSetting()
    {
        GetComponent<PrefsImageAction>().ShowImage(0);
        // Highlight index: off gives 1, type 0 gives 3 and type 1 gives 2.
        itsMenuHighlight.SetHighlight((itsNarratorType < 0) ? 1 : (3 - itsNarratorType));
    }


    /// <summary>
    /// theIndex is not used.
    /// </summary>
    public void CloseSetting(int theIndex)
    {
        GetComponent<PrefsImageAction>().HideImage();
    }


    public void SetSpeech(int theValue)
    {
        // Prefs are written only when the value changes, but the highlight is refreshed on every
        // call.
        if (itsNarratorType != theValue)
        {
            itsNarratorType = theValue;
            NarratorTypeChanged();
            PlayerPrefs.SetInt(itsPrefsKey, itsNarratorType);
            PlayerPrefs.SetInt(itsOldPrefsKey, (itsNarratorType < 0) ? 0 : 1);
        }
        itsMenuHighlight.SetHighlight((itsNarratorType < 0) ? 1 : (3 - itsNarratorType));
    }

}
