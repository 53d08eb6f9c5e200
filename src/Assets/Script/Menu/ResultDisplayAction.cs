/*
 * Shows the score from itsScoreManager with a label for 1.5 seconds, then hides itself. The first
 * call looks up the number display, gives it digit sprites and stores its anchored position. Every
 * call sets the value, shifts the number sideways by its digit count, calls
 * AudioClipPlayer.PlayEnd and starts the hide timer.
 */
using UnityEngine;
using System.Collections;

public class ResultDisplayAction : MonoBehaviour
{
    [SerializeField]
    ScoreManager itsScoreManager;

    RectTransform itsNumberTransform;
    NumberDisplay itsNumberDisplay;
    Vector2 itsNumberPosition;

    public void ShowResult()
    {
        int theScore = itsScoreManager.RefScore();

        // Lazy setup keyed on itsNumberDisplay; later calls reuse the stored position and change
        // only its x.
        if (!itsNumberDisplay) // First Call
        {
            Transform theOwnTransform;

            Sprite[] theSprite;

            theOwnTransform = transform;

            itsNumberTransform = theOwnTransform.Find("ResultScore").GetComponent<RectTransform>();
            itsNumberDisplay = itsNumberTransform.GetComponent<NumberDisplay>();

            theSprite = GameSpriteProvider.GetDigit();
            itsNumberDisplay.SetDigitSprites(theSprite);
            theOwnTransform.Find("ResultLabel").GetComponent<UnityEngine.UI.Image>().sprite = GameSpriteProvider.GetEnd();

            itsNumberPosition = itsNumberTransform.anchoredPosition;
        }

        itsNumberDisplay.SetValue(theScore);
        // Moves the number 16 units left for each digit fewer than five: 0 and 7 give -64, 250
        // gives -32 and 12345 gives 0. Max keeps Log10 away from zero and negative scores.
        itsNumberPosition.x = -16 * (4 - Mathf.Floor(Mathf.Log10(Mathf.Max(theScore,1))));
        itsNumberTransform.anchoredPosition = itsNumberPosition;

        AudioClipPlayer.PlayEnd();

        gameObject.SetActive(true);
        StartCoroutine(ResultSequence());
    }


    IEnumerator ResultSequence()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }

}
