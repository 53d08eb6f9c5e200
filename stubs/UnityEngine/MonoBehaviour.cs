// Stand-in for Unity's MonoBehaviour, written for this project (not Unity's code):
// Awake, Start, Update, LateUpdate and OnDisable found by name, and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(System.Type, string, bool), MethodInfo> itsMethods = new Dictionary<(System.Type, string, bool), MethodInfo>();

        internal bool itsAwake;
        internal bool itsStarted;

        public Coroutine StartCoroutine(IEnumerator theRoutine) => Player.StartCoroutine(this, theRoutine, null);

        public Coroutine StartCoroutine(string theMethodName) =>
            Player.StartCoroutine(this, (IEnumerator)Call(theMethodName), theMethodName);

        public void StopCoroutine(string theMethodName) => Player.StopCoroutines(this, theMethodName);

        public void StopAllCoroutines() => Player.StopCoroutines(this, null);

        public static void print(object theMessage) => Player.Print(theMessage.ToString());

        internal override void OnActivate()
        {
            if (itsAwake) return;
            itsAwake = true;
            Call("Awake");
        }

        internal override void OnDeactivate()
        {
            Player.StopCoroutines(this, null);
            if (itsAwake && enabled) Call("OnDisable");
        }

        internal override void OnDisabled() => Call("OnDisable");

        // Calls a method without parameters, of any access, when the script has one.
        internal object Call(string theMethodName)
        {
            MethodInfo theMethod = Method(GetType(), theMethodName, false);
            return theMethod == null ? null : Player.Invoke(this, theMethod, null);
        }

        // The script's method of that name, of any access, with no parameter or, when a value is given, one.
        internal static MethodInfo Method(System.Type theType, string theName, bool theHasValue)
        {
            if (itsMethods.TryGetValue((theType, theName, theHasValue), out MethodInfo theMethod)) return theMethod;
            for (System.Type theClass = theType; theMethod == null && theClass != typeof(MonoBehaviour); theClass = theClass.BaseType)
            {
                theMethod = theClass.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(theM => theM.Name == theName && theM.GetParameters().Length <= (theHasValue ? 1 : 0));
            }
            return itsMethods[(theType, theName, theHasValue)] = theMethod;
        }
    }
}
