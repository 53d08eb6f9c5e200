/*
 * Draws an integer as a row of Image components, one sprite per image, using sprite slots 0 to 9
 * for digits, 10 for the minus sign or bar segment and 11 for blank. SetValue, ResetValue and
 * CancelValue switch between the number, blank and bar phases. Each of them stops any blink,
 * writes slot numbers into itsDigitIndex through SetSprites or FillSprites, and only then copies
 * them to the images with TransferSprites, so those two steps must run in that order. Blink starts
 * a coroutine that alternates blank and number, and OnDisable or any of the three setters cancels
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画像による数値表示コンポーネント
/// </summary>
public class NumberDisplay : MonoBehaviour
{
    /// <summary>
    /// Must hold at least 12 sprites, since TransferSprites indexes it with slot numbers up to 11.
    /// </summary>
    [SerializeField] private Sprite[] itsDigitSprites = new Sprite[12];   // 桁表示に使用するスプライト配列 0～9:通常数字 10:マイナス 11:ブランク
    /// <summary>
    /// Used only in right-aligned mode: with 3, the value 5 shows as 005 and 0 as 000, while 1
    /// keeps a single 0.
    /// </summary>
    [SerializeField] private int itsDisplayZero = 1;            // 値がゼロの時に最低限表示する桁数
    /// <summary>
    /// Element 0 is the ones place, and the number of images fixes how many positions can show.
    /// </summary>
    [SerializeField] private Image[] itsDigitImages;            // 桁表示に使用するImageコンポーネント配列
    /// <summary>
    /// Hidden by ResetValue and shown when a number or bar is drawn.
    /// </summary>
    [SerializeField] private GameObject itsDependentObject;     // 桁表示無しのフェーズの時に非表示にするオブジェクト
    /// <summary>
    /// True packs the number against the highest-index images with blanks below; false keeps the
    /// ones digit in image 0.
    /// </summary>
    [SerializeField] private bool itsLeftMode;                  // 桁寄せが右／左の表示切り替え

    /// <summary>
    /// Slot per image, filled by SetSprites or FillSprites and read by TransferSprites; its 10
    /// entries cover at most 10 images.
    /// </summary>
    private int[] itsDigitIndex = new int[10];                  // 各桁の画像番号を格納する
    private int itsValue;               // 現在の表示値
    private int itsDigitLength;         // 表示する最大桁数
    private int itsBlinkCount;          // 点滅回数
    /// <summary>
    /// Set only in Awake, so while false the setters just record value and phase, and Awake later
    /// draws whatever phase they left.
    /// </summary>
    private bool itsActiveFlag;         // アクティブ情報管理用
    private enumNumberDisplayPhase itsPhase;    // 現在の表示フェーズ

    enum enumNumberDisplayPhase         // 表示フェーズ
    {
       INIT,                            // 生成したて
       NUMBER,                          // 数値表示
       BLANK,                           // 非表示
       BAR,                             // ゲージ表示
    }

    // 生成時の処理
    void Awake()
    {
        // The digit count comes from the image array here, so before Awake it is zero and every
        // drawing loop does nothing.
        this.itsDigitLength = this.itsDigitImages.Length;
        itsActiveFlag = true;
        // A phase other than INIT means a setter ran before Awake, and its stored value or phase
        // is redrawn below.
        if(this.itsPhase == enumNumberDisplayPhase.INIT)
		{
            // ResetValue draws all blanks, hides the dependent object and moves to BLANK itself,
            // which is why this branch returns early.
            this.ResetValue();  // 空白表示に設定
            return;
		}
        else if(this.itsPhase == enumNumberDisplayPhase.NUMBER)
        {
            this.SetSprites();
        }
        else if(this.itsPhase == enumNumberDisplayPhase.BLANK)
        {
            this.FillSprites(11);
        }
        else if(this.itsPhase == enumNumberDisplayPhase.BAR)
        {
            // The bar length given to CancelValue is not stored, so the bar is redrawn across
            // every image.
            this.FillSprites(10);
        }
        this.TransferSprites();
        if(this.itsDependentObject!=null)
        {
            this.itsDependentObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        // Unity stops coroutines when the component is disabled; this restores the number in case
        // the blink stopped while blanked, and clears the count so a later Blink starts a fresh
        // coroutine.
        if(0<this.itsBlinkCount)
        {        
            this.StopCoroutine("BlinkSequence");     // 点滅処理（点滅中か？）を停止して
            this.SetSprites();                       // 元の値にもどして表示して終了
            this.TransferSprites();
            this.itsBlinkCount = 0;
        } 
    }

    // 値を設定して数値表示
    public void SetValue(int theValue)
    {
        if(0<this.itsBlinkCount)
        {
            this.itsBlinkCount = 0;
            this.StopCoroutine("BlinkSequence");     // 点滅処理を停止して、これから値の表示を行う
            this.SetSprites();                       // 空白表示中に止めた場合に備えて元の値を表示しなおす
            this.TransferSprites();
        }
        // Skips the redraw when the same value is already shown as a number; a change of phase
        // forces it even for the same value.
        if(theValue!=this.itsValue || this.itsPhase != enumNumberDisplayPhase.NUMBER)    // 表示値の変更がなければ再更新はしない
		{
            this.itsValue = theValue;
            if(this.itsActiveFlag==true)    // 表示がアクティブだったら
            {
                this.SetSprites();
                this.TransferSprites();      // 値の更新を画像に反映（書き換え）する
                if(this.itsDependentObject!=null)
                {
                    this.itsDependentObject.SetActive(true);
                }
            }
            // The phase is set even while inactive so that Awake knows to draw the number.
            this.itsPhase = enumNumberDisplayPhase.NUMBER;
		}
    }

    // 値をリセットして数値表示
    public void ResetValue()
    {
        if(0<this.itsBlinkCount)
        {
            this.itsBlinkCount = 0;
            this.StopCoroutine("BlinkSequence");     // 点滅処理を停止して、これから値の表示を行う
        }
        if(this.itsPhase != enumNumberDisplayPhase.BLANK)    // 表示値の変更がなければ再更新はしない
		{
            this.itsValue = 0;
            if(this.itsActiveFlag==true)    // 表示がアクティブだったら
            {
                this.FillSprites(11);
                this.TransferSprites();      // 値の更新を画像に反映（書き換え）する
            }
            // Unlike in SetValue and CancelValue, the dependent object is hidden even before Awake
            // has run.
            if(this.itsDependentObject!=null)
            {
                this.itsDependentObject.SetActive(false);
            }
            this.itsPhase = enumNumberDisplayPhase.BLANK;
		}
    }

    // ゲージ表示
    public void CancelValue(int theLength=99)
    {
        if(0<this.itsBlinkCount)
        {
            this.itsBlinkCount = 0;
            this.StopCoroutine("BlinkSequence");     // 点滅処理を停止して、これから値の表示を行う
        }
        if(this.itsPhase != enumNumberDisplayPhase.BAR)    // 表示値の変更がなければ再更新はしない
		{
            this.itsValue = 0;
            if(this.itsActiveFlag==true)    // 表示がアクティブだったら
            {
                // With 5 images and theLength 3, images 0 to 2 get slot 10 and images 3 and 4 get
                // slot 11; the default 99 bars every image.
                this.FillSprites(10,theLength);
                this.TransferSprites();      // 値の更新を画像に反映（書き換え）する
                if(this.itsDependentObject!=null)
                {
                    this.itsDependentObject.SetActive(true);
                }
            }
            this.itsPhase = enumNumberDisplayPhase.BAR;
		}
    }

    // スプライトの番号を設定する
    void SetSprites()
    {
        if(this.itsLeftMode==true)
        {
            this.SetSpritesL();
        }
        else
        {
            this.SetSpritesR();
        }

    }
    /// <summary>
    /// Right-aligned: writes digits from the ones place upward, then one minus sign in the first
    /// position past the digits, then blanks. For -42 on four images with itsDisplayZero 1, the
    /// slots become 2, 4, 10, 11, read from image 3 down as " -42".
    /// </summary>
    void SetSpritesR()
    {
        int theUnsigned = Mathf.Abs(this.itsValue);
        bool theBlankMode = false;
        bool  theMinusFlag = (this.itsValue<0)?(true):(false);    // 値がマイナスの場合は最初だけマイナス記号を表示する
        int theDigit;

        for(theDigit = 0; theDigit < this.itsDigitLength; theDigit++)
        {
            // Blanking starts at the first position where no digits remain and at least
            // itsDisplayZero positions are filled, so 0 with itsDisplayZero 1 still shows one 0.
            if(theUnsigned==0 && this.itsDisplayZero<=theDigit)       // 表示有効桁数まで来たら残りを無効にして後で空白を表示
            {
                theBlankMode = true;
            }
            if(theBlankMode==true)
            {
                if(theMinusFlag==true)
                {
                    this.itsDigitIndex[theDigit] = 10;       // マイナス表示
                    theMinusFlag = false;     // 一度だけマイナスを表示したら終わり
                }
                else
                {
                    this.itsDigitIndex[theDigit] = 11;        // 空白
                }
            }
            else
            {
                this.itsDigitIndex[theDigit] = theUnsigned % 10;
            }
            // Once the remaining value reaches zero it stays zero, so blank mode never turns off
            // again; digits beyond the image count are dropped.
            theUnsigned /= 10;
        }
    }

    /// <summary>
    /// Left-aligned: builds the digits and an optional sign into a buffer, counts them, then puts
    /// blanks in the low-index images and the buffer above them. For -42 on four images, the buffer
    /// is 2, 4, 10 and the count is 3, so one blank goes first, giving slots 11, 2, 4, 10.
    /// itsDisplayZero is not consulted here, so 0 shows as one 0.
    /// </summary>
    void SetSpritesL()
    {
        int[] theBuffer = new int[this.itsDigitLength+1];   // 符号記号を使用するとはみ出る為１桁余計に配列を確保しておき
        int theSignIndex = this.itsDigitLength;
        int theSpaceLength = 0;
        int theUnsigned = Mathf.Abs(this.itsValue);

        // 桁数を決めてスプライトインデックスを作る
        for(int theDigit = 0; theDigit < this.itsDigitLength; theDigit++)
        {
            theBuffer[theDigit] = theUnsigned % 10;
            theUnsigned /= 10;
            if(theUnsigned==0)
            {
                // theSignIndex ends as the number of digit positions used. If the images run out
                // before the value reaches zero, it stays at the full length and the upper digits
                // are lost.
                theSignIndex = theDigit+1;    // 符号記号は最終行の次の桁に配置する
                break;
            }
        }
        if(this.itsValue<0)
        {
            // When every image holds a digit, the sign lands in the spare slot, which lies outside
            // the copy range below, so no minus is shown.
            theBuffer[theSignIndex] = 10;       // 符号記号
            theSignIndex++;
        }

        // スペースの配置
        theSpaceLength = Mathf.Max(this.itsDigitLength - theSignIndex,0);
        for(int theDigit = 0; theDigit < theSpaceLength; theDigit++)
        {
            this.itsDigitIndex[theDigit] = 11;       // 空白
        }
        for(int theDigit = theSpaceLength; theDigit < this.itsDigitLength; theDigit++)
        {
            this.itsDigitIndex[theDigit] = theBuffer[theDigit-theSpaceLength];       // スプライトを値の後方にシフトさせて格納する
        }
    }

    // 画像の番号を指定した値で塗りつぶす
    void FillSprites(int theValue, int theLength=99)
    {
        for(int theDigit = 0; theDigit < this.itsDigitLength; theDigit++)
        {
            this.itsDigitIndex[theDigit] = (theDigit<theLength)?(theValue):(11);
        }
    }

    // 画像表示を書き換える処理
    void TransferSprites()
    {
        for(int theDigit = 0; theDigit < this.itsDigitLength; theDigit++)
        {
            // Refreshes images 0 to itsDigitLength-1 from the current slots.
            this.itsDigitImages[theDigit].sprite = this.itsDigitSprites[this.itsDigitIndex[theDigit]];
        }
    }

    // 数値の点滅
    // 引数：点滅回数
    // 戻値：なし
    // 処理：指定回数だけ空白と数値を交互に表示する
    public void Blink(int theBlinkCount)
    {
        // A running blink only takes the new count, which BlinkSequence checks each cycle; a count
        // of zero or less ends it after the current cycle.
        if(0<this.itsBlinkCount)
        {
            this.itsBlinkCount = theBlinkCount;  // 点滅中は回数だけを更新する
            return;
        }

        // 点滅開始
        this.itsBlinkCount = theBlinkCount;
        if(0<this.itsBlinkCount)
        {
            // Started by name so that the setters and OnDisable can stop it with
            // StopCoroutine("BlinkSequence").
            this.StartCoroutine("BlinkSequence");     // 点滅処理 
        }
    }

    // 点滅処理（空白と数値を交互に表示する）
    IEnumerator BlinkSequence()
    {
        // Each cycle shows the number for 0.3 s, blank for 0.2 s, then the number again, so
        // Blink(3) lasts about 1.5 s and ends on the number.
        while(0 < this.itsBlinkCount)
        {
            yield return new WaitForSeconds(0.3f);
            this.FillSprites(11);
            this.TransferSprites();
            yield return new WaitForSeconds(0.2f);
            this.SetSprites();
            this.TransferSprites();
            this.itsBlinkCount--;
        }
    }

    // 数値の表示色を設定する
    public void SetColor(Color theColor)
    {
        foreach(Image theImage in itsDigitImages)
        {
            theImage.color = theColor;
        }
    }

    /// <summary>
    /// 数値スプライト群の入れ換え
    /// </summary>
    /// <param name="theSprites"></param>
    public void SetDigitSprites(Sprite[] theSprites)
    {
        // The new array needs the same 12-slot layout. Images refresh at once only while the
        // object is active; otherwise the next draw picks the sprites up.
        this.itsDigitSprites = theSprites;
        if(this.gameObject.activeInHierarchy==true)
        {
            this.TransferSprites();
        }
    }
}
