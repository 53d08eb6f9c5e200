// Stand-in for Unity's Mathf, written for this project (not Unity's code):
// as in Unity, Sign(0) is 1 and RoundToInt rounds halves to even.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Sin(float theValue) => (float)Math.Sin(theValue);
        public static float Cos(float theValue) => (float)Math.Cos(theValue);
        public static float Sign(float theValue) => theValue >= 0f ? 1f : -1f;
        public static int RoundToInt(float theValue) => (int)Math.Round(theValue);
        public static int CeilToInt(float theValue) => (int)Math.Ceiling(theValue);
        public static float Floor(float theValue) => (float)Math.Floor(theValue);
        public static float Max(float theA, float theB) => theA > theB ? theA : theB;
        public static int Max(int theA, int theB) => theA > theB ? theA : theB;
        public static float Min(float theA, float theB) => theA < theB ? theA : theB;
        public static float Abs(float theValue) => Math.Abs(theValue);
        public static int Abs(int theValue) => Math.Abs(theValue);
        public static float Clamp(float theValue, float theMin, float theMax) => theValue < theMin ? theMin : theValue > theMax ? theMax : theValue;
        public static int Clamp(int theValue, int theMin, int theMax) => theValue < theMin ? theMin : theValue > theMax ? theMax : theValue;
        public static float Clamp01(float theValue) => Clamp(theValue, 0f, 1f);
        public static float Pow(float theValue, float thePower) => (float)Math.Pow(theValue, thePower);
        public static float Log(float theValue, float theBase) => (float)Math.Log(theValue, theBase);
        public static float Log10(float theValue) => (float)Math.Log10(theValue);
    }
}
