/*
 * xUnit builds one Scene for the whole class, so every test shares its scene and home. Each test's
 * constructor calls GameStart to begin again, and Frame lets 0.02 seconds pass so that kills fall
 * in separate frames.
 */
using System.IO;
using Xunit;

// Scoring through the ScoreManager of a scene built in this process, its records in a home of its own.
public class ScoreTests : IClassFixture<ScoreTests.Scene>
{
    public class Scene
    {
        public readonly string itsHome = Game.NewHome();
        public readonly ScoreManager itsScore;

        public Scene()
        {
            itsScore = Game.Build(itsHome).transform.Find("GameMaster").GetComponent<ScoreManager>();
            Game.Play("wait 4");
        }
    }

    private readonly Scene itsScene;

    public ScoreTests(Scene theScene)
    {
        itsScene = theScene;
        itsScene.itsScore.GameStart();
    }

    private static void Frame() => Game.Play("wait 0.02");

    [Fact]
    public void KillsInOneFrameEarnTheSimultaneousBonus()
    {
        ScoreManager.AddScore(30);
        ScoreManager.AddScore(50);
        ScoreManager.AddScore(80);
        Frame();
        ScoreManager.AddScore(30);

        // Three kills in one frame count 30, 60 and 100 instead of 30, 50 and 80, and the kill in
        // the next frame counts 30.
        Assert.Equal(30 + 60 + 100 + 30, itsScene.itsScore.RefScore());
    }

    [Fact]
    public void RepeatedDigitsEarnTheMacroBonusAtGameOver()
    {
        ScoreManager.AddScore(11);
        Frame();
        ScoreManager.AddScore(-1);
        Frame();
        itsScene.itsScore.GameOver();

        // 11 less 1 gives 10 before GameOver, and the round ends at 11.
        Assert.Equal(11, itsScene.itsScore.RefScore());
    }

    [Fact]
    public void FinalScoreStaysWithinZeroAndSixteenThousand()
    {
        // -3 ends at 0 and 17000 ends at 16000, which is also what the 18-byte record then holds.
        ScoreManager.AddScore(-3);
        Frame();
        itsScene.itsScore.GameOver();
        Assert.Equal(0, itsScene.itsScore.RefScore());

        itsScene.itsScore.GameStart();
        ScoreManager.AddScore(17000);
        Frame();
        itsScene.itsScore.GameOver();
        Assert.Equal(16000, itsScene.itsScore.RefScore());
        byte[] theRecord = File.ReadAllBytes(Game.RecordPath(itsScene.itsHome));
        Assert.Equal(18, theRecord.Length);
        Assert.Equal(16000, BitArreyUtil.GetInt(theRecord, 0, 14));
    }
}
