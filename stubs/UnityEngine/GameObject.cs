// Stand-in for Unity's GameObject, written for this project (not Unity's code):
// components, activity in the hierarchy, and Awake when first active.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool itsActiveSelf = true;

        public GameObject(string theName) : this(theName, typeof(Transform)) { }

        public GameObject(string theName, params Type[] theComponents)
        {
            name = theName;
            Player.Register(this);
            Type theTransform = Array.Find(theComponents, theType => typeof(Transform).IsAssignableFrom(theType)) ?? typeof(Transform);
            transform = (Transform)AddComponentQuietly(theTransform);
            foreach (Type theType in theComponents)
            {
                if (theType != theTransform) AddComponent(theType);
            }
        }

        public Transform transform { get; }

        /// <summary>
        /// Any int is kept in this stub; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is stored in this stub, unlike Unity, which throws when the tag is not
        /// defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => itsActiveSelf;

        public bool activeInHierarchy => itsActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool theValue)
        {
            bool theWasActive = activeInHierarchy;
            itsActiveSelf = theValue;
            if (!theWasActive && activeInHierarchy) Activate();
            else if (theWasActive && !activeInHierarchy) Deactivate();
        }

        internal void SetActiveQuietly(bool theValue) { itsActiveSelf = theValue; }

        // Wakes the components in build order, then the active children.
        internal void Activate()
        {
            foreach (Component theComponent in Components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (theComponent) theComponent.OnActivate();
            }
            foreach (Transform theChild in transform.itsChildren.ToArray())
            {
                if (theChild.gameObject.activeSelf && activeInHierarchy) theChild.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            foreach (Component theComponent in Components.ToArray()) theComponent.OnDeactivate();
            foreach (Transform theChild in transform.itsChildren.ToArray())
            {
                if (theChild.gameObject.activeSelf) theChild.gameObject.Deactivate();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type theType)
        {
            Component theComponent = AddComponentQuietly(theType);
            if (activeInHierarchy) theComponent.OnActivate();
            return theComponent;
        }

        internal Component AddComponentQuietly(Type theType)
        {
            var theComponent = (Component)Activator.CreateInstance(theType, true);
            theComponent.gameObject = this;
            Components.Add(theComponent);
            Player.Register(theComponent);
            return theComponent;
        }

        public T GetComponent<T>()
        {
            foreach (Component theComponent in Components)
            {
                if (theComponent is T theResult && theComponent) return theResult;
            }
            return default;
        }
    }
}
