/*
 * Plays rounds through the start ball, mostly in a game process of its own. Where a test seeds
 * Random or reaches into components, it plays in this process with Game.Build and Game.Play. It
 * checks the score and its record, enemy life levels, the bombs each attacker owns, the timer and
 * narrator sounds, and the size of the record file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A round of play, START to the title again.
public class RoundTests
{
    /// <summary>
    /// Waits out the opening, then clicks the start ball at its 1024x768 pixels.
    /// </summary>
    private static readonly string[] itsStart = { "wait 4", "mouse 512 437", "wait 0.1", "click" };

    private static string[] Commands(params string[] theCommands) => itsStart.Concat(theCommands).ToArray();

    [Fact]
    public void SeededRoundScoresSavesTheRecordAndBlinksItsRank()
    {
        string theHome = Game.NewHome();
        Random.InitState(7);
        Game.Build(theHome);
        // Forty shots half a second apart, the twenty-first also turning left; then Break ends the
        // round, and eighty shows 0.1 seconds apart watch the result and the record panel.
        string[] theFiring = Enumerable.Range(0, 40).SelectMany(i => new[] { i == 20 ? "hold 0.05 Up+Left" : "hold 0.05 Up", "wait 0.5" }).ToArray();
        string[] theWatching = Enumerable.Range(0, 80).SelectMany(i => new[] { "show", "wait 0.1" }).ToArray();
        string theOutput = Game.Play(Commands(theFiring.Concat(new[] { "hold 0.05 Break" }).Concat(theWatching).ToArray()));

        string[] theShows = theOutput.Split("show:");
        // The record's first 14-bit field holds the best score; the record panel blinks it, so
        // some shows have it in Record1 and some show a blank there.
        int theScore = BitArreyUtil.GetInt(File.ReadAllBytes(Game.RecordPath(theHome)), 0, 14);
        Assert.True(theScore > 0);
        Assert.Contains(" sound Explosion", theShows[0]);
        Assert.Contains(theShows, theShow => Game.Number(theShow, "Scene/UI/Result/ResultScore") == theScore);
        string[] theRecords = theShows.Where(theShow => theShow.Contains("RecordPanel")).ToArray();
        Assert.Contains(theRecords, theShow => Game.Number(theShow, "RecordPanel/Record1") == theScore);
        Assert.Contains(theRecords, theShow => Game.Number(theShow, "RecordPanel/Record1") == null);
        Assert.Contains("Scene/UI/Title image", theShows.Last());
        Assert.DoesNotContain("EscInfo", theShows.Last());
    }

    [Fact]
    public void EnemyLifeRecoversThenFallsIntoDamageAndDeath()
    {
        var theEnemy = new GameObject("Target");
        BeamAffecter theBeam = theEnemy.AddComponent<BeamAffecter>();
        EnemyLifeController theLife = theEnemy.AddComponent<EnemyLifeController>();
        var theLevels = new List<int>();
        // Levels the life controller reports are collected in this list; after the wake-up and
        // 0.85 extra damage, four hits report nothing, the fifth reports 1, and 2 follows after a
        // further 1.1 seconds.
        theLife.SetDelegate(theLevels.Add);
        theBeam.BroadcastMessage("WakeUp");
        theLife.ExtraDamage(0.85f);

        Game.Play("wait 1");
        for (int i = 0; i < 4; i++) theBeam.BeamHit();
        Game.Play("wait 0.02");
        Assert.Empty(theLevels);

        theBeam.BeamHit();
        Game.Play("wait 0.02");
        Assert.Equal(new[] { 1 }, theLevels);
        Game.Play("wait 1.1");
        Assert.Equal(new[] { 1, 2 }, theLevels);
        Object.Destroy(theEnemy);
    }

    [Fact]
    public void WalkerAndBomberReleaseBombsOfTheirOwn()
    {
        Transform theBombs = Game.Build(Game.NewHome()).transform.Find("GameField").Find("Bombs");

        string[] theNames = Enumerable.Range(0, theBombs.childCount).Select(i => theBombs.GetChild(i).gameObject.name).ToArray();
        // Eight bombs sit under GameField/Bombs, five drops and three grenades, and no two of them
        // share an EnemyBomb.
        EnemyBomb[] theSensors = Enumerable.Range(0, theBombs.childCount).Select(i => theBombs.GetChild(i).GetComponentInChildren<EnemyBomb>()).ToArray();
        Assert.Equal(new[] { "Drop01", "Drop02", "Drop03", "Drop04", "Drop05", "Grenade01", "Grenade02", "Grenade03" }, theNames.OrderBy(theName => theName));
        Assert.Equal(8, theSensors.Distinct().Count());
    }

    [Fact]
    public void EachBombThatReachesTheTurretCostsAPoint()
    {
        string theOutput = Game.Run(Game.NewHome(), Commands("wait 15", "show"));

        // Fifteen seconds without firing lets bombs through; each Bomb sound takes one point, so
        // the score shows minus their count.
        int theBombs = Regex.Matches(theOutput, " sound Bomb").Count;
        Assert.True(theBombs > 0);
        Assert.Equal(-theBombs, Game.Number(theOutput, "Scene/UI/Score"));
    }

    [Fact]
    public void TimerAnnouncesTheMinutesLeftAndBreakEndsTheRound()
    {
        string theOutput = Game.Run(Game.NewHome(), Commands("wait 2", "show", "wait 143", "hold 0.05 Break", "wait 0.5", "show", "wait 10"));

        string[] theShows = theOutput.Split("show:");
        // Two seconds in, the timer shows 199; the only narrator sounds are Count2mF, Count1mF and
        // End, in that order, and after Break the EscInfo is gone.
        Assert.Equal(199, Game.Number(theShows[1], "Scene/UI/Time"));
        Assert.Contains("Scene/UI/EscInfo image", theShows[1]);
        string[] theSounds = Regex.Matches(theOutput, @"sound (Count\w+|End)").Select(theMatch => theMatch.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "Count2mF", "Count1mF", "End" }, theSounds);
        Assert.DoesNotContain("EscInfo", theShows[2]);
    }

    [Fact]
    public void WithoutNarratorAShortRoundIsSilent()
    {
        string theHome = Game.NewHome();
        Directory.CreateDirectory(Path.GetDirectoryName(Game.PrefsPath(theHome)));
        // NarratorType -1 turns the narrator off; after right alt is held for one second the timer
        // shows 50, and within 60 seconds End plays without any Count sound.
        File.WriteAllText(Game.PrefsPath(theHome), "UserPrefs_NarratorType=-1\n");

        string theOutput = Game.Run(theHome, Commands("hold 1 right alt", "show", "wait 60"));

        Assert.Equal(50, Game.Number(theOutput.Split("show:")[1], "Scene/UI/Time"));
        Assert.DoesNotContain("sound Count", theOutput);
        Assert.Contains(" sound End", theOutput);
    }

    [Fact]
    public void RecordFileIsReadOnlyAtEighteenBytes()
    {
        string theHome = Game.NewHome();
        byte[] theRecord = new byte[18];
        BitArreyUtil.SetInt(theRecord, 0, 14, 1234);
        Directory.CreateDirectory(Path.GetDirectoryName(Game.RecordPath(theHome)));
        File.WriteAllBytes(Game.RecordPath(theHome), theRecord);
        Assert.Equal(1234, Game.Number(Game.Run(theHome, "wait 4", "show"), "RecordPanel/Record1"));

        // A record of 17 bytes, the 18 cut short by one, is not read, so no record panel shows.
        File.WriteAllBytes(Game.RecordPath(theHome), theRecord[..17]);
        Assert.DoesNotContain("RecordPanel", Game.Run(theHome, "wait 4", "show"));
    }
}
