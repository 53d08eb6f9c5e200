/*
 * Keeps the running score and shows it at most once per frame. At game end it adds the macro
 * bonus, clamps the total to 0 to 16000 and tests it against a high-score table saved as bytes
 * through UserDataManager. Other scripts add points through the static AddScore, which reaches the
 * last ScoreManager to run Awake.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	[SerializeField]
	private NumberDisplay itsNumberDisplay;
	[SerializeField]
	private RecordDisplay itsRecordDisplay;

	private UserDataManager itsUserData;
	private int itsSimulBonus;
	private int itsMacroBonus;
	private int itsTotalScore;

	private bool itsScoreFlag;
	private bool itsPositiveFlag;

	private HighScoreTable itsHighScore = new HighScoreTable(10);

	// シングルトンへの仲介人
	private static ScoreManager itsInstance;

	//====================================================================
	private void Awake() {

		itsInstance = this;
		itsUserData = GetComponent<UserDataManager>();

		// ハイスコアバッファをロード
		byte[] theData = itsUserData.ReadBytes();
		// Stored data is used only when it is exactly 18 bytes long; anything else leaves the
		// table as constructed. The same offset, 14, is passed when the table is written in
		// GameOver.
		if ((null != theData) && (18 == theData.Length)) {
			itsHighScore.LoadByteArrey(theData, 14); // バッファポジションを指定
		}
	}

	//====================================================================
	private void Start() {

		itsNumberDisplay.SetDigitSprites(GameSpriteProvider.GetDigit());
		itsRecordDisplay.SetHighScoreTable(itsHighScore);
	}

	//====================================================================
	private void LateUpdate() {

		if (itsScoreFlag) {

			itsNumberDisplay.SetValue(itsTotalScore);
			itsScoreFlag = false;

			// マクロボーナス整数論対策
			if (itsPositiveFlag && (0 < itsTotalScore)) {
				TestMacroBonus();
			}

			itsPositiveFlag = false;
		}

		itsSimulBonus = 0;
	}

	//====================================================================
	private void TestMacroBonus() {

		int i;
		int theScore;
		int theResult;
		int[] theTable = new int[10];

		// 初期化
		theScore = itsTotalScore;
		theResult = 1;

		// Tallies the lowest five digits and stops once the quotient reaches zero, so leading
		// zeros are not counted; 1122 gives two 1s and two 2s.
		for (i = 0; i < 5; ++i) {

			if (0 >= theScore) break;

			theTable[theScore % 10] += 1;
			theScore /= 10;
		}

		// 数字の重複テスト
		foreach (int theCount in theTable) {

			if (1 < theCount) {

				theResult *= theCount;
			}
		}

		// Continuing the 1122 example, the product of the repeat counts is 2 × 2 = 4, which adds
		// 3. A score of 333 adds 2, and a score with no repeated digit adds nothing.
		if (1 < theResult) {
			itsMacroBonus += theResult - 1;
		}
	}

	//====================================================================
	// ゲーム開始時の初期化
	public void GameStart() {

		// 各種フラグ初期化
		itsTotalScore = 0;
		itsMacroBonus = 0;

		itsNumberDisplay.SetValue(itsTotalScore);
		itsNumberDisplay.gameObject.SetActive(true);

		itsScoreFlag = false;
		itsPositiveFlag = false;
	}

	//====================================================================
	// ゲーム終了時の後処理
	public void GameOver() {

		if (0 < itsTotalScore) {

			itsTotalScore += itsMacroBonus;

			// 下でハイスコアのテストをしているので、こっちでは上限の確認をしない
			itsScoreFlag = true;
		}

		if (itsScoreFlag) {
			itsNumberDisplay.SetValue(itsTotalScore);
			itsScoreFlag = false;
		}

		// マイナス点対応
		if (0 > itsTotalScore) {
			itsTotalScore = 0;
		}
		else if (16000 < itsTotalScore) {
			itsTotalScore = 16000;
		}

		// ハイスコアの評価
		if (itsHighScore.TestScore(itsTotalScore)) {

			itsUserData.WriteBytes(itsHighScore.MakeByteArrey(14));
		}
	}

	//====================================================================
	// 次のゲームに備えてリセットしておく
	public void GameReset() {
		itsNumberDisplay.gameObject.SetActive(false);
	}

	//--------------------------------------------------------------------
	//====================================================================
	// スコア加算の外部窓口
	public static void AddScore(int theScore) {

		itsInstance.AddScoreI(theScore);
	}

	//====================================================================
	private void AddScoreI(int theScore) {

		itsTotalScore += theScore;

		// はね返りの場合は同時破壊ボーナスを加算する
		if (0 < theScore) {
			// itsSimulBonus is reset in every LateUpdate. The first positive addition in a frame
			// gets no extra, the next gets 10, then 20, so two 100-point hits in one frame add
			// 210.
			itsTotalScore += itsSimulBonus;
			itsSimulBonus += 10;

			itsPositiveFlag = true;
		}

		itsScoreFlag = true;
	}

	//--------------------------------------------------------------------
	//====================================================================
	public int RefScore() {
		return itsTotalScore;
	}
}
