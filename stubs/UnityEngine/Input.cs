// Stand-in for Unity's Input, written for this project (not Unity's code): the buttons and
// keys held by the hold command, and the mouse of the mouse and click commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<string> itsHeld = new HashSet<string>();
        private static readonly HashSet<string> itsDown = new HashSet<string>();
        private static bool itsClick;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetButton(string theName) => itsHeld.Contains(theName);

        public static bool GetButtonDown(string theName) => itsDown.Contains(theName);

        public static bool GetKey(string theName) => itsHeld.Contains(theName);

        public static bool GetMouseButton(int theButton) => theButton == 0 && itsClick;

        public static bool GetMouseButtonDown(int theButton) => theButton == 0 && itsClick;

        internal static void Hold(string[] theNames)
        {
            itsHeld.UnionWith(theNames);
            itsDown.UnionWith(theNames);
        }

        internal static void Release() => itsHeld.Clear();

        internal static void Click() => itsClick = true;

        // Pressed lasts one frame.
        internal static void EndFrame()
        {
            itsDown.Clear();
            itsClick = false;
        }
    }
}
