/*
 * Fades the title image and the version text in or out together, each over 0.125 s with no
 * completion callback; Awake finds both faders and writes Application.version into the text.
 */
using UnityEngine;

public class TitleAction : MonoBehaviour
{
    [SerializeField]
    GameObject itsVersionText;

    ImageSpriteFader itsImageFader;
    TextColorFader itsTextFader;

    void Awake()
    {
        itsImageFader = GetComponent<ImageSpriteFader>();
        itsTextFader  =  itsVersionText.GetComponent<TextColorFader>();

        itsVersionText.GetComponent<UnityEngine.UI.Text>().text = Application.version;
    }


    public void ShowTitle()
    {
        itsImageFader.FadeIn(0.125f, null);
        itsTextFader.FadeIn(0.125f, null);
    }


    public void HideTitle()
    {
        itsImageFader.FadeOut(0.125f, null);
        itsTextFader.FadeOut(0.125f, null);
    }

}
