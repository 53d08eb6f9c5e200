/*
 * Drives the game in a process of its own through Game.Run and checks the text of its show dumps,
 * the sounds it plays and the prefs file it writes. Commands puts wait 4 ahead of every script so
 * the opening is over before any input, and Click points at a slot, clicks, waits and shows. Shows
 * splits the output on show:, so index 0 holds what came before the first show and index n what
 * the nth show printed.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Each menu as its user runs it: the turret or the mouse on the balls of the seven slots.
public class MenuTests
{
    // Screen pixels of the slots at the first window size, 1024x768.
    private static readonly string[] itsSlot = { "mouse 167 207", "mouse 248 328", "mouse 369 409", "mouse 512 437", "mouse 655 409", "mouse 776 328", "mouse 857 207" };

    private static string[] Click(int theSlot) => new[] { itsSlot[theSlot], "wait 0.1", "click", "wait 1.5", "show" };

    /// <summary>
    /// Flattens its parts in order after the leading wait 4: a string array adds each of its
    /// commands, and any other part is cast to a single string.
    /// </summary>
    private static string[] Commands(params object[] theParts)
    {
        var theCommands = new System.Collections.Generic.List<string> { "wait 4" };
        foreach (object thePart in theParts)
        {
            if (thePart is string[] theMany) theCommands.AddRange(theMany);
            else theCommands.Add((string)thePart);
        }
        return theCommands.ToArray();
    }

    private static string[] Shows(string theOutput) => theOutput.Split("show:");

    [Fact]
    public void TurretAimsFiresOnceInHalfASecondAndVoidLocksIt()
    {
        // Left turns the turret onto the help ball; of the three shots that follow, only one makes
        // a Beam sound, and the help menu opens.
        string theOutput = Game.Run(Game.NewHome(), Commands("hold 0.6 Left", "wait 0.2", "show",
            "hold 0.05 void+Up", "wait 0.5", "hold 0.05 Up", "wait 0.2", "hold 0.05 Up", "wait 1", "show"));

        string[] theShows = Shows(theOutput);
        Assert.Contains("MainMenu/MenuBallHelp mesh BallSelected", theShows[1]);
        Assert.Contains("MenuInfo image (1, 43, 254, 40)", theShows[1]);
        Assert.Single(Regex.Matches(theOutput, "sound Beam"));
        Assert.Contains("HelpMenu/MenuBallHelp1 mesh", theShows[2]);
    }

    [Fact]
    public void MouseChangesTheCursorAndClicksABallButNotUnderTheFader()
    {
        // The first click comes 0.1 seconds in, under the opening's fader, and the main menu is
        // still there at the first show; the click after that, on the start ball, begins a round,
        // and its EscInfo then shows.
        string theOutput = Game.Run(Game.NewHome(), "mouse 512 437", "wait 0.1", "click", "wait 4", "show", "click", "wait 1", "show");

        string[] theShows = Shows(theOutput);
        Assert.Contains("cursor CursorHand", theShows[0]);
        Assert.Contains("MainMenu/MenuBallStart mesh", theShows[1]);
        Assert.Contains("Scene/UI/EscInfo image", theShows[2]);
    }

    [Fact]
    public void HelpTurnsItsPagesAndReturns()
    {
        // Slot 1 opens help; the ball in slot 4 turns to the page at texture x 1365, and slot 6
        // closes help and goes back to the title.
        string[] theShows = Shows(Game.Run(Game.NewHome(), Commands(Click(1), Click(4), Click(6))));

        Assert.Contains("Help/HelpImage image (1, 1, 680, 340)", theShows[1]);
        Assert.Contains("MenuHighlight/Highlight2 sprite", theShows[1]);
        Assert.Contains("Help/HelpImage image (1365, 1, 680, 340)", theShows[2]);
        Assert.Contains("MenuHighlight/Highlight4 sprite", theShows[2]);
        Assert.DoesNotContain("HelpImage", theShows[3]);
        Assert.Contains("MainMenu/MenuBallStart mesh", theShows[3]);
        Assert.Contains("Scene/UI/Title image", theShows[3]);
    }

    [Fact]
    public void StoryNoteTurnsItsPagesAndReturns()
    {
        string[] theShows = Shows(Game.Run(Game.NewHome(), Commands(Click(0), Click(2), Click(6))));

        Assert.Contains("Note/NoteImage image (683, 343, 680, 340)", theShows[1]);
        Assert.Contains("MenuHighlight/Highlight1 sprite", theShows[1]);
        Assert.Contains("Note/NoteImage image (1365, 343, 680, 340)", theShows[2]);
        Assert.Contains("MenuHighlight/Highlight2 sprite", theShows[2]);
        Assert.Contains("MainMenu/MenuBallStart mesh", theShows[3]);
    }

    [Fact]
    public void NarratorChoiceIsSavedAndReadBackFromTheNewKeyOrTheOldOne()
    {
        string theHome = Game.NewHome();
        // Choosing the ball in slot 2 of the prefs menu writes both keys; a later run highlights
        // the same choice, and a file with only the CountDown key set to 0 reads back as the first
        // choice.
        string[] theShows = Shows(Game.Run(theHome, Commands(Click(4), Click(2))));
        Assert.Contains("Prefs/PrefsImage image (1, 683, 680, 340)", theShows[1]);
        Assert.Contains("MenuHighlight/Highlight3 sprite", theShows[1]);
        Assert.Contains("MenuHighlight/Highlight2 sprite", theShows[2]);
        Assert.Equal(new[] { "UserPrefs_NarratorType=1", "UserPrefs_CountDown=1" }, File.ReadAllLines(Game.PrefsPath(theHome)));

        Assert.Contains("MenuHighlight/Highlight2 sprite", Game.Run(theHome, Commands(Click(4))));

        File.WriteAllText(Game.PrefsPath(theHome), "UserPrefs_CountDown=0\n");
        Assert.Contains("MenuHighlight/Highlight1 sprite", Game.Run(theHome, Commands(Click(4))));
    }

    [Fact]
    public void VolumeFollowsTheTurretAndIsSavedWhenAnAdjusterIsHit()
    {
        string theHome = Game.NewHome();
        // Turning left for 0.3 seconds takes the volume display from 80 to 71 and the mixer from
        // 0.391 to 0.255; firing at the adjuster saves 71 as 710 and leaves the menu, and a new
        // run starts at 0.255.
        string theOutput = Game.Run(theHome, Commands(Click(5), "wait 0.5", "show", "hold 0.3 Left", "wait 0.2", "show", "hold 0.05 Up", "wait 3", "show"));

        string[] theShows = Shows(theOutput);
        Assert.Equal(80, Game.Number(theShows[2], "Scene/UI/Volume"));
        Assert.Contains("volume 0.391", theShows[2]);
        Assert.Equal(71, Game.Number(theShows[3], "Scene/UI/Volume"));
        Assert.Contains("volume 0.255", theShows[3]);
        Assert.Contains("MainMenu/MenuBallStart mesh BallSelected", theShows[4]);
        Assert.Contains("UserPrefs_AudioVolume=710", File.ReadAllLines(Game.PrefsPath(theHome)));

        Assert.Contains("volume 0.255", Game.Run(theHome, "wait 0.1", "show"));
    }

    [Fact]
    public void WindowSizeChangesAndTheHighlightFollowsIt()
    {
        // Slot 6 opens the window size menu, which first shows a 960x600 window; slot 2 turns it
        // to full screen at 1728x1080, where the 1024x768 slot pixels no longer fit, so the last
        // click is at 727 248.
        string theOutput = Game.Run(Game.NewHome(), Commands(Click(6), Click(2), "mouse 727 248", "wait 0.1", "click", "wait 1.5", "show"));

        string[] theShows = Shows(theOutput);
        Assert.DoesNotContain("Highlight", theShows[1]);
        Assert.Contains("screen 960x600 window", theShows[1]);
        Assert.Contains("MenuHighlight/Highlight2 sprite", theShows[2]);
        Assert.Contains("screen 1728x1080 full screen", theShows[2]);
        Assert.Contains("MenuHighlight/Highlight5 sprite", theShows[3]);
    }

    [Fact]
    public void LoadButtonShowsAndHidesTheLoadMark()
    {
        // Without the wait 4 prefix the Load button already works one second in, and each press
        // flips the mark.
        string[] theShows = Shows(Game.Run(Game.NewHome(), "wait 1", "hold 0.05 Load", "show", "hold 0.05 Load", "show"));

        Assert.Contains("Scene/UI/LoadMark image GameTexture (977, 353, 46, 14)", theShows[1]);
        Assert.DoesNotContain("LoadMark", theShows[2]);
    }

    [Fact]
    public void QuitSaysByeShutsDownAndEndsTheProgram()
    {
        // Slot 2 quits: the game stops its sound and ends with quit before the second show, so
        // only one show is printed.
        string theOutput = Game.Run(Game.NewHome(), Commands(itsSlot[2], "wait 0.1", "click", "wait 1", "show", "wait 5", "show"));

        Assert.Contains("MenuInfo image (257, 463, 254, 40)", theOutput);
        Assert.Contains(" sound Stop", theOutput);
        Assert.EndsWith(" quit", theOutput.TrimEnd());
        Assert.Single(Regex.Matches(theOutput, "show:"));
    }
}
