/*
 * Checks the opening in a game process of its own: its sound, the title, all seven menu balls and
 * the hand cursor. In this process it also checks that a lone GlobalFader, built after the scene
 * is destroyed, plays no opening and keeps its image enabled.
 */
using UnityEngine;
using UnityEngine.UI;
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

    [Fact]
    public void FaderOfALaterSceneThatSetsNoStartActionStaysClosed()
    {
        GameObject theScene = Game.Build(Game.NewHome());
        Assert.Contains(" sound Opening", Game.Play("wait 2"));
        Object.Destroy(theScene);
        var theFader = new GameObject("Fader");
        theFader.SetActive(false);
        Image theImage = theFader.AddComponent<Image>();
        theFader.AddComponent<GlobalFader>();
        theFader.SetActive(true);

        Assert.DoesNotContain(" sound Opening", Game.Play("wait 2"));
        Assert.True(theImage.enabled);
        Object.Destroy(theFader);
    }
}
