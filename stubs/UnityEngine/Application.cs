// Stand-in for Unity's Application, written for this project (not Unity's code): a Linux
// player whose version is the game assembly's; Quit ends the run.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // The game is the program that uses this engine.
        public static string version => AppDomain.CurrentDomain.GetAssemblies()
            .First(theAssembly => theAssembly.EntryPoint != null && theAssembly.GetReferencedAssemblies().Any(theName => theName.Name == "UnityEngine"))
            .GetName().Version.ToString(3);

        public static void Quit() => Player.Quit();
    }
}
