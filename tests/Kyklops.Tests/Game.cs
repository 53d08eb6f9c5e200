using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game with commands, as its user does in a process of its own, or in this process
// one scene at a time; records and settings go to a home folder of the test's own.
public static class Game
{
    private static GameObject itsScene;

    // A home with a Documents folder, where the game keeps its records.
    public static string NewHome()
    {
        string theHome = Directory.CreateTempSubdirectory("kyklops").FullName;
        Directory.CreateDirectory(Path.Combine(theHome, "Documents"));
        return theHome;
    }

    public static string RecordPath(string theHome) => Path.Combine(theHome, "Documents", "fenrilix", "Kyklops", "HighScore.dat");

    public static string PrefsPath(string theHome) => Path.Combine(theHome, ".config", "Kyklops", "prefs");

    public static string Run(string theHome, params string[] theCommands)
    {
        var theStart = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Kyklops.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        theStart.Environment["HOME"] = theHome;
        // With XDG_CONFIG_HOME unset, the config folder falls back to HOME/.config, which is the
        // folder PrefsPath expects.
        theStart.Environment.Remove("XDG_CONFIG_HOME");
        using Process theGame = Process.Start(theStart);
        theGame.StandardInput.Write(string.Join("\n", theCommands) + "\n");
        // Closing input marks the end of the command list. All output is then read before
        // WaitForExit, so a full pipe cannot stall the game.
        theGame.StandardInput.Close();
        string theOutput = theGame.StandardOutput.ReadToEnd();
        theGame.WaitForExit();
        // Any mention of "exception" in the output fails the test, even if the game went on.
        Assert.DoesNotContain("exception", theOutput);
        return theOutput;
    }

    // Builds the scene in this process in place of the last one.
    public static GameObject Build(string theHome)
    {
        if (itsScene)
        {
            UnityEngine.Object.Destroy(itsScene);
            Play("wait 0.02");
        }
        // HOME is set for the whole process. Console.SetOut in Play is also process-wide, which is
        // why the tests run one at a time.
        Environment.SetEnvironmentVariable("HOME", theHome);
        return itsScene = GameScene.Build();
    }

    public static string Play(params string[] theCommands)
    {
        var theOutput = new StringWriter();
        TextWriter theConsole = Console.Out;
        Console.SetOut(theOutput);
        try
        {
            foreach (string theCommand in theCommands) Player.Command(theCommand);
        }
        finally
        {
            // The console is restored even when a command throws.
            Console.SetOut(theConsole);
        }
        Assert.DoesNotContain("exception", theOutput.ToString());
        return theOutput.ToString();
    }

    // The number a display shows in the last show of the output, or null when none is shown.
    public static int? Number(string theOutput, string thePath)
    {
        // When no "show:" is found, LastIndexOf gives -1. Max then keeps the whole output.
        string theShow = theOutput.Substring(Math.Max(theOutput.LastIndexOf("show:"), 0));
        // The x of a digit's rect picks its character: (x - 1) / 42 indexes "0123456789- ". For
        // example, x = 85 gives 2 and x = 421 gives "-". Images come units first, so Reverse
        // restores reading order, and Trim drops the blanks.
        string theDigits = string.Concat(Regex.Matches(theShow, Regex.Escape(thePath) + @"/Digit\d image GameTexture \((\d+),")
            .Select(theMatch => "0123456789- "[(int.Parse(theMatch.Groups[1].Value) - 1) / 42]).Reverse()).Trim();
        return theDigits.Length == 0 ? null : int.Parse(theDigits);
    }
}
