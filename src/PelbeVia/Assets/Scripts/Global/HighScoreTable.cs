/*
 * Keeps a fixed-length table of scores in descending order. TestScore inserts new scores and
 * records where the last one landed, which GetUpdate reports. LoadByteArrey and MakeByteArrey
 * convert the table to and from a packed byte array through BitArreyUtil, with a caller-chosen bit
 * width per score.
 */
using System;
using UnityEngine;

/// <summary>
/// ハイスコアテーブル
/// </summary>
public class HighScoreTable 
{
    // メンバ変数
    int             itsLength;  // テーブルの長さ
    /// <summary>
    /// Held in descending order; empty slots are 0.
    /// </summary>
    int[]           itsTable;   

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="theLength"></param>
    public HighScoreTable(int theLength)
    {
        itsLength = theLength;
        itsTable = new int[theLength];
        ClearTable();
    }

    /// <summary>
    /// テーブルの読み出し
    /// </summary>
    /// <param name="theIndex">スコア番号</param>
    /// <returns>対応したスコア</returns>
    public int this[int theIndex]
    {
        get { return itsTable[theIndex]; }
    }

    /// <summary>
    /// スコアの判定
    /// </summary>
    /// <param name="theValue">テストするスコア</param>
    int     itsUpdateIndex = -1; // スコア更新順位（非更新時は-1）
    bool    itsUpdateFlag;      // スコア更新フラグ（非重複時のみtrue）
    bool    itsDuplicateFlag;   // スコア重複フラグ（同スコアが20位外ならfalse）
    
    /// <summary>
    /// Finds the first entry not greater than the value. Table [500, 300, 100] with 400 gives index
    /// 1 and becomes [500, 400, 300]. With 300 it also gives index 1, but only the duplicate flag
    /// is set and the table is unchanged. Both cases return true; 50 (no slot) and any value of 0
    /// or less return false.
    /// </summary>
    public bool TestScore(int theValue)
    {
        itsUpdateIndex = -1;
        itsUpdateFlag = false;
        itsDuplicateFlag = false;

        if (0 < theValue)
        {
            for (int i = 0; i < itsLength; i++)
            {
                if (itsTable[i] <= theValue)
                {
                    itsUpdateIndex = i;
                    itsUpdateFlag = true;
                    itsDuplicateFlag = (itsTable[i] == theValue);
                    break;
                }
            }

            if (itsUpdateFlag && !itsDuplicateFlag)
            {
                if (itsUpdateIndex < itsLength - 1)
                {
                    // Shifts lower entries down one place starting from the end, which drops the
                    // last entry.
                    for (int i = itsLength - 1; itsUpdateIndex < i; i--)
                    {
                        itsTable[i] = itsTable[i - 1];
                    }
                }

                itsTable[itsUpdateIndex] = theValue;
            }
        }

        return itsUpdateFlag;
    }

    /// <summary>
    /// 最後のスコアテスト結果を返す
    /// </summary>
    /// <returns>ハイスコア更新順位（非更新時は-1）（スコア値非更新順位フラグ）</returns>
    public (int, bool) GetUpdate()
    {
        return (itsUpdateIndex, itsDuplicateFlag);
    }

    /// <summary>
    /// スコアの読み出し
    /// </summary>
    /// <param name="theIndex">スコア番号</param>
    /// <returns>対応したスコア</returns>
    public int GetRecord(int theIndex)
    {
        return itsTable[theIndex];
    }
    
    /// <summary>
    /// テーブルのクリア
    /// </summary>
    public void ClearTable()
    {
        Array.Fill(itsTable, 0);
    }

    /// <summary>
    /// テーブルの読み出し
    /// </summary>
    /// <param name="theByteArrey">テーブル値を格納したByteArrey</param>
    /// <param name="theUnitLength">テーブル値あたりのビット長</param>
    public void LoadByteArrey(byte[] theByteArrey, int theUnitLength)
    {
        if (theByteArrey == null)
        {
            ClearTable();
        }
        else
        {
            // Number of whole values the data holds, e.g. 10 bytes at 20 bits each give 4; slots
            // beyond that are zeroed.
            int     theCount = theByteArrey.Length * 8 / theUnitLength;
            for (int i = 0; i < itsLength; i++)
            {
                if (i < theCount)
                {
                    itsTable[i] = BitArreyUtil.GetInt(theByteArrey, i * theUnitLength, theUnitLength);

                    // A value not strictly below the one before it is zeroed. Since the previous
                    // value is then 0, every later non-negative entry is zeroed too, so only the
                    // leading descending run is kept.
                    if (0 < i && itsTable[i - 1] <= itsTable[i])
                    {
                        itsTable[i] = 0;
                    }
                }
                else
                {
                    itsTable[i] = 0;
                }
            }
        }
    }

    /// <summary>
    /// テーブルの書き出し
    /// </summary>
    /// <param name="theUnitLength">テーブル値あたりのビット長</param>
    /// <returns>ByteArrey</returns>
    public byte[] MakeByteArrey(int theUnitLength)
    {
        // Bits are rounded up to whole bytes: 3 scores of 10 bits give (30 + 7) / 8 = 4 bytes.
        int theLength = (itsLength * theUnitLength + 7) / 8;
        byte[] theByteArrey = new byte[theLength];

        for (int i = 0; i < itsLength; i++)
        {
            BitArreyUtil.SetInt(theByteArrey, i * theUnitLength, theUnitLength, itsTable[i]);
        }

        return theByteArrey;
    }
}
