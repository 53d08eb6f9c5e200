// Stand-in for Unity's Component, written for this project (not Unity's code):
// look-ups on its object and messages by method name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The object itself and its descendants, active ones only.
        public T GetComponentInChildren<T>() => Find<T>(gameObject);

        private static T Find<T>(GameObject theObject)
        {
            if (!theObject.activeInHierarchy) return default;
            T theResult = theObject.GetComponent<T>();
            if (theResult != null) return theResult;
            foreach (Transform theChild in theObject.transform.itsChildren)
            {
                theResult = Find<T>(theChild.gameObject);
                if (theResult != null) return theResult;
            }
            return default;
        }

        public void BroadcastMessage(string theMethodName) => Broadcast(theMethodName, null, false);

        public void BroadcastMessage(string theMethodName, object theValue) => Broadcast(theMethodName, theValue, true);

        public void SendMessage(string theMethodName, SendMessageOptions theOptions) =>
            Player.Deliver(gameObject.Components.ToArray(), theMethodName, null, false);

        public void SendMessage(string theMethodName, object theValue, SendMessageOptions theOptions) =>
            Player.Deliver(gameObject.Components.ToArray(), theMethodName, theValue, true);

        // The receivers are collected first: a receiver may move itself out of the hierarchy.
        private void Broadcast(string theMethodName, object theValue, bool theHasValue)
        {
            var theReceivers = new List<Component>();
            Collect(gameObject, theReceivers);
            Player.Deliver(theReceivers.ToArray(), theMethodName, theValue, theHasValue);
        }

        private static void Collect(GameObject theObject, List<Component> theReceivers)
        {
            theReceivers.AddRange(theObject.Components);
            foreach (Transform theChild in theObject.transform.itsChildren)
            {
                if (theChild.gameObject.activeSelf) Collect(theChild.gameObject, theReceivers);
            }
        }

        internal virtual void OnActivate() { }

        internal virtual void OnDeactivate() { }

        // What the component draws, for the show command; null when it draws nothing.
        internal virtual string Describe() => null;
    }
}
