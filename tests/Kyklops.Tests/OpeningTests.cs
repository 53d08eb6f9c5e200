using Xunit;

public class OpeningTests
{
    [Fact]
    public void OpeningShowsTitleAndMainMenuAndTakesTheMouse()
    {
        string theOutput = Game.Run(Game.NewHome(), "wait 4", "show", "mouse 512 437", "wait 0.1");

        Assert.Contains(" sound Opening", theOutput);
        Assert.Contains("Scene/UI/Title image", theOutput);
        foreach (string theBall in new[] { "Note", "Help", "Quit", "Start", "Prefs", "Audio", "WinSize" })
            Assert.Contains($"Scene/Menu/MainMenu/MenuBall{theBall} mesh", theOutput);
        Assert.EndsWith("cursor CursorHand", theOutput.TrimEnd());
    }
}
