/*
 * Checks HighScoreTable's ten-entry list, kept highest first: where TestScore puts a score, what
 * GetUpdate reports about it, how LoadByteArrey reads packed 14-bit fields, and that MakeByteArrey
 * and LoadByteArrey give back the same scores.
 */
using Xunit;

public class HighScoreTableTests
{
    private static int[] Scores(HighScoreTable theTable)
    {
        int[] theScores = new int[10];
        for (int i = 0; i < 10; i++) theScores[i] = theTable[i];
        return theScores;
    }

    [Fact]
    public void ScoreIsInsertedAndLowerOnesShift()
    {
        var theTable = new HighScoreTable(10);
        theTable.TestScore(100);
        theTable.TestScore(300);

        // 200 lands between 300 and 100, so the rank is 1 and the flag false; 0 only ties the
        // empty slots, so it gives rank -1.
        Assert.True(theTable.TestScore(200));
        Assert.Equal((1, false), theTable.GetUpdate());
        Assert.Equal(new[] { 300, 200, 100, 0, 0, 0, 0, 0, 0, 0 }, Scores(theTable));
        Assert.False(theTable.TestScore(0));
        Assert.Equal((-1, false), theTable.GetUpdate());
    }

    [Fact]
    public void EqualScoreTakesTheRankWithoutAnEntry()
    {
        var theTable = new HighScoreTable(10);
        theTable.TestScore(300);
        theTable.TestScore(100);

        // A score equal to one already in the table reports that rank with the flag true, and no
        // second 300 is added.
        Assert.True(theTable.TestScore(300));
        Assert.Equal((0, true), theTable.GetUpdate());
        Assert.Equal(new[] { 300, 100, 0, 0, 0, 0, 0, 0, 0, 0 }, Scores(theTable));
    }

    [Fact]
    public void LoadDropsEntriesOutOfOrder()
    {
        // Ten fields of 14 bits need 140 bits, which rounds up to these 18 bytes.
        byte[] theBytes = new byte[18];
        BitArreyUtil.SetInt(theBytes, 0, 14, 500);
        BitArreyUtil.SetInt(theBytes, 14, 14, 600);
        BitArreyUtil.SetInt(theBytes, 28, 14, 400);
        var theTable = new HighScoreTable(10);

        theTable.LoadByteArrey(theBytes, 14);

        // 600 breaks the descending order, so loading keeps 500 and drops both 600 and the 400
        // after it.
        Assert.Equal(new[] { 500, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, Scores(theTable));
    }

    [Fact]
    public void TableGoesThroughEighteenBytesAndBack()
    {
        var theTable = new HighScoreTable(10);
        foreach (int theScore in new[] { 16000, 9999, 8191, 1234, 1 }) theTable.TestScore(theScore);

        byte[] theBytes = theTable.MakeByteArrey(14);
        var theCopy = new HighScoreTable(10);
        theCopy.LoadByteArrey(theBytes, 14);

        Assert.Equal(18, theBytes.Length);
        Assert.Equal(Scores(theTable), Scores(theCopy));
    }
}
