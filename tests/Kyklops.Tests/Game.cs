using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as its user does, commands piped in, in a home folder of its own.
public static class Game
{
    // A home with a Documents folder, where the game keeps its records.
    public static string NewHome()
    {
        string theHome = Directory.CreateTempSubdirectory("kyklops").FullName;
        Directory.CreateDirectory(Path.Combine(theHome, "Documents"));
        return theHome;
    }

    public static string Run(string theHome, params string[] theCommands)
    {
        var theStart = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Kyklops.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        theStart.Environment["HOME"] = theHome;
        theStart.Environment.Remove("XDG_CONFIG_HOME");
        theStart.Environment.Remove("XDG_DOCUMENTS_DIR");
        using Process theGame = Process.Start(theStart);
        theGame.StandardInput.Write(string.Join("\n", theCommands) + "\n");
        theGame.StandardInput.Close();
        string theOutput = theGame.StandardOutput.ReadToEnd();
        theGame.WaitForExit();
        Assert.DoesNotContain("exception", theOutput);
        return theOutput;
    }
}
