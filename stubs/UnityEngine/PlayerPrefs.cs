// Stand-in for Unity's PlayerPrefs, written for this project (not Unity's code): whole
// numbers kept as "key=value" lines in the user's config folder, under Kyklops/prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string Path => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Kyklops", "prefs");

        private static Dictionary<string, int> Read() => File.Exists(Path)
            ? File.ReadAllLines(Path).Select(theLine => theLine.Split('=')).ToDictionary(thePair => thePair[0], thePair => int.Parse(thePair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string theKey, int theDefault) => Read().TryGetValue(theKey, out int theValue) ? theValue : theDefault;

        public static void SetInt(string theKey, int theValue)
        {
            Dictionary<string, int> thePrefs = Read();
            thePrefs[theKey] = theValue;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
            File.WriteAllLines(Path, thePrefs.Select(thePair => thePair.Key + "=" + thePair.Value));
        }
    }
}
