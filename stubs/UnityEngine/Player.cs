// Part of the stand-in for Unity, written for this project (not Unity's code): the player
// that Unity would be. It keeps the objects, runs the frames (Start, Update, coroutines,
// LateUpdate, destroys), reads the commands and prints what would be heard and seen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        private static readonly List<GameObject> itsObjects = new List<GameObject>();
        private static readonly List<Component> itsComponents = new List<Component>();
        private static readonly List<Coroutine> itsCoroutines = new List<Coroutine>();
        private static readonly List<Object> itsDestroyQueue = new List<Object>();
        private static bool itsQuit;

        // Runs the commands, one a line, until the input ends or the game quits.
        public static void Run(TextReader theInput)
        {
            string theLine;
            while (!itsQuit && (theLine = theInput.ReadLine()) != null) Command(theLine);
        }

        public static void Command(string theLine)
        {
            string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (theWords.Length == 0) return;
            float theSeconds = 0f;
            bool theTimed = theWords.Length > 1 && float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out theSeconds);
            switch (theWords[0])
            {
                case "wait" when theTimed && theWords.Length == 2:
                    Advance(theSeconds);
                    return;
                case "hold" when theTimed && theWords.Length > 2:
                    Input.Hold(string.Join(" ", theWords[2..]).Split('+'));
                    Advance(theSeconds);
                    Input.Release();
                    return;
                case "mouse" when theWords.Length == 3 && int.TryParse(theWords[1], out int theX) && int.TryParse(theWords[2], out int theY):
                    Input.mousePosition = new Vector3(theX, theY, 0f);
                    return;
                case "click" when theWords.Length == 1:
                    Input.Click();
                    Advance(1f / 60f);
                    return;
                case "show" when theWords.Length == 1:
                    Show();
                    return;
            }
            Console.WriteLine("unknown command: " + theLine);
        }

        private static void Advance(float theSeconds)
        {
            // Each frame stands for 1/60 s, and a wait runs its seconds times 60 frames, rounded:
            // 0.5 s is 30 frames and 0.005 s is none; Unity's frames have no fixed length.
            for (int i = (int)Math.Round(theSeconds * 60.0); 0 < i && !itsQuit; i--) Frame();
        }

        /// <summary>
        /// Text goes to standard output with the game time in front, as in "1.50 text"; Unity's
        /// print writes to its log.
        /// </summary>
        internal static void Print(string theText) =>
            Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} {theText}"));

        internal static void Quit()
        {
            Print("quit");
            itsQuit = true;
        }

        internal static void Register(GameObject theObject) => itsObjects.Add(theObject);

        internal static void Register(Component theComponent) => itsComponents.Add(theComponent);

        internal static IEnumerable<T> All<T>() => itsComponents.OfType<T>().ToArray();

        private static void Frame()
        {
            Time.itsFrame++;
            MonoBehaviour[] theBehaviours = itsComponents.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                if (theBehaviour.itsStarted || !theBehaviour.IsRunning) continue;
                theBehaviour.itsStarted = true;
                if (theBehaviour.Call("Start") is IEnumerator theRoutine) theBehaviour.StartCoroutine(theRoutine);
            }
            Call(theBehaviours, "Update");
            foreach (Coroutine theCoroutine in itsCoroutines.ToArray())
            {
                if (!theCoroutine.itsDone && theCoroutine.Ready()) theCoroutine.Step();
            }
            itsCoroutines.RemoveAll(theCoroutine => theCoroutine.itsDone);
            foreach (ParticleSystem theParticle in All<ParticleSystem>()) theParticle.Tick();
            Call(theBehaviours, "LateUpdate");
            Input.EndFrame();
            foreach (Object theObject in itsDestroyQueue.ToArray()) Remove(theObject);
            itsDestroyQueue.Clear();
        }

        private static void Call(MonoBehaviour[] theBehaviours, string theMethodName)
        {
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                if (theBehaviour.itsStarted && theBehaviour.IsRunning) theBehaviour.Call(theMethodName);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour theOwner, IEnumerator theRoutine, string theMethodName)
        {
            if (!theOwner.gameObject.activeInHierarchy)
            {
                Print($"Coroutine couldn't be started because the game object '{theOwner.gameObject.name}' is inactive!");
                return null;
            }
            var theCoroutine = new Coroutine { itsOwner = theOwner, itsRoutine = theRoutine, itsMethodName = theMethodName };
            itsCoroutines.Add(theCoroutine);
            theCoroutine.Step();
            return theCoroutine;
        }

        internal static void StopCoroutines(MonoBehaviour theOwner, string theMethodName)
        {
            foreach (Coroutine theCoroutine in itsCoroutines)
            {
                if (theCoroutine.itsOwner == (object)theOwner && (theMethodName == null || theMethodName == theCoroutine.itsMethodName))
                    theCoroutine.itsDone = true;
            }
        }

        // Calls the method of that name, with no parameter or one, on each script among the receivers.
        internal static void Deliver(Component[] theReceivers, string theMethodName, object theValue, bool theHasValue)
        {
            foreach (MonoBehaviour theReceiver in theReceivers.OfType<MonoBehaviour>())
            {
                MethodInfo theMethod = MonoBehaviour.Method(theReceiver.GetType(), theMethodName, theHasValue);
                if (theMethod != null) Invoke(theReceiver, theMethod, theMethod.GetParameters().Length == 1 ? new[] { theValue } : null);
            }
        }

        // As in Unity, an exception in a script is printed and the game goes on.
        internal static object Invoke(MonoBehaviour theOwner, MethodInfo theMethod, object[] theArguments) =>
            Invoke(theOwner, () => theMethod.Invoke(theOwner, theArguments));

        internal static object Invoke(MonoBehaviour theOwner, Func<object> theCall)
        {
            try
            {
                return theCall();
            }
            catch (Exception theException)
            {
                Exception theCause = theException is TargetInvocationException ? theException.InnerException : theException;
                Print($"exception in {theOwner.GetType().Name} on {theOwner.gameObject.name}: {theCause}");
                return null;
            }
        }

        internal static void Destroy(Object theObject) => itsDestroyQueue.Add(theObject);

        private static void Remove(Object theObject)
        {
            if (theObject.itsDestroyed) return;
            // Neither path calls OnDestroy, which Unity calls on each destroyed script that was
            // awake; scripts here get only OnDisable, through the deactivation.
            if (theObject is GameObject theGameObject)
            {
                if (theGameObject.activeInHierarchy) theGameObject.Deactivate();
                Forget(theGameObject);
                theGameObject.transform.SetParentLocal(null);
            }
            else if (theObject is Component theComponent)
            {
                theComponent.OnDeactivate();
                theComponent.gameObject.Components.Remove(theComponent);
                itsComponents.Remove(theComponent);
                theComponent.itsDestroyed = true;
            }
        }

        private static void Forget(GameObject theObject)
        {
            foreach (Transform theChild in theObject.transform.itsChildren) Forget(theChild.gameObject);
            foreach (Component theComponent in theObject.Components)
            {
                itsComponents.Remove(theComponent);
                theComponent.itsDestroyed = true;
            }
            itsObjects.Remove(theObject);
            theObject.itsDestroyed = true;
        }

        // What the screen holds now: each thing drawn on an active object, with its path.
        private static void Show()
        {
            Print(FormattableString.Invariant($"show: screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "window")}, volume {AudioListener.volume:0.###}"));
            foreach (GameObject theObject in itsObjects.ToArray())
            {
                if (theObject.transform.parent == null) Show(theObject, theObject.name);
            }
        }

        private static void Show(GameObject theObject, string thePath)
        {
            if (!theObject.activeSelf) return;
            foreach (Component theComponent in theObject.Components)
            {
                string theDrawing = theComponent.Describe();
                if (theDrawing != null) Console.WriteLine($"  {thePath} {theDrawing}");
            }
            foreach (Transform theChild in theObject.transform.itsChildren)
            {
                Show(theChild.gameObject, thePath + "/" + theChild.gameObject.name);
            }
        }
    }
}
