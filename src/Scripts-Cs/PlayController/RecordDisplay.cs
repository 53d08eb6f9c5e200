/*
 * Shows a panel of up to ten high-score rows read from the HighScoreTable given by
 * SetHighScoreTable, which must be set before ShowRecord. Start styles every row, and ShowRecord
 * can refresh the rows from the table and blink a newly reached rank. itsActiveFlag makes repeated
 * show or hide calls do nothing while the panel is already in that state.
 */
using UnityEngine;
using UnityEngine.UI;
//
// =============================================================================
//
// RecordDisplay
//   記録表示
//
//   ShowRecord
//      記録表示 or テーブル更新
//      更新順位の点滅表示
//
public class RecordDisplay : MonoBehaviour {

    [SerializeField]
    private NumberDisplay[] itsNumberDisplay = new NumberDisplay[10];
    [SerializeField]
    private GameObject      itsUpdateMark = null;

    private GameObject      itsPanel;
    private HighScoreTable  itsHighScore;
    private bool            itsActiveFlag;


    /// 記録表示パネル取得
    private void Start () {
        Transform thePanelTransform = transform.Find("RecordPanel");
        Sprite[]  theDigitSprites = GameSpriteProvider.GetDigit();

        itsPanel = thePanelTransform.gameObject;
        Image theLabel = thePanelTransform.Find("RecordLabel").GetComponent<Image>();
        theLabel.sprite = GameSpriteProvider.GetRecordLabel();
        Color theColor = new Color(0.7333f, 0.8667f, 1.0f);

        for (int i = 0; i < 10; i++) {
            itsNumberDisplay[i].SetDigitSprites(theDigitSprites);
            itsNumberDisplay[i].SetColor(theColor);
        }
    }


    /// 記録表示 or テーブル更新
    public void ShowRecord (bool theUpdateFlag) {
        if (!itsActiveFlag) {
            int theRank = -1;
            if (theUpdateFlag) {
                (int theRank, bool theFirstFlag) theStatus = itsHighScore.GetUpdate();
                for (int i = 0; i < 10; i++) {
                    int theValue = itsHighScore[i];
                    // Zero entries are not written, so those rows keep their earlier content.
                    if (theValue > 0) itsNumberDisplay[i].SetValue(theValue);
                }
                if (theStatus.theRank >= 0) theRank = theStatus.theRank;
            }

            // With no positive top score the panel stays hidden and the flag stays false, so a
            // later call can try again.
            if (itsHighScore[0] > 0) {
                itsPanel.SetActive(true);
                // A non-negative rank from GetUpdate marks the row to blink.
                if (theRank >= 0) itsNumberDisplay[theRank].Blink(7);
                itsActiveFlag = true;
            }
        }
    }


    public void HideRecord () {
        if (itsActiveFlag) {
            itsPanel.SetActive(false);
            itsActiveFlag = false;
        }
    }


    public void SetHighScoreTable (HighScoreTable theHighScore) {
        itsHighScore = theHighScore;
    }
}
