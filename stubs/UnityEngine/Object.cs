// Stand-in for Unity's Object, written for this project (not Unity's code):
// names, copies with Instantiate, and Destroy at the end of the frame, after which
// the object reads as null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        internal bool itsDestroyed;

        public static implicit operator bool(Object theObject) => theObject is not null && !theObject.itsDestroyed;

        public static bool operator ==(Object theA, Object theB) =>
            (theA is null || theA.itsDestroyed) ? (theB is null || theB.itsDestroyed) : ReferenceEquals(theA, theB);

        public static bool operator !=(Object theA, Object theB) => !(theA == theB);

        public override bool Equals(object theOther) => theOther is Object theObject && this == theObject;

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object theObject) => Player.Destroy(theObject);

        // Copies the object with its children under the parent; the copy wakes at once when active.
        public static T Instantiate<T>(T theOriginal, Transform theParent) where T : Object
        {
            GameObject theSource = theOriginal as GameObject ?? (theOriginal as Component).gameObject;
            var theMap = new Dictionary<Object, Object>();
            GameObject theCopy = Copy(theSource, theMap);
            foreach (KeyValuePair<Object, Object> thePair in theMap)
            {
                if (thePair.Key is Component theComponent && !(theComponent is Transform)) CopyFields(theComponent, (Component)thePair.Value, theMap);
            }
            theCopy.transform.SetParentLocal(theParent);
            if (theCopy.activeInHierarchy) theCopy.Activate();
            return (T)theMap[theOriginal];
        }

        private static GameObject Copy(GameObject theSource, Dictionary<Object, Object> theMap)
        {
            // Names are kept as they are; Unity adds "(Clone)" to the name of the top copy.
            var theCopy = new GameObject(theSource.name, theSource.transform.GetType());
            theCopy.SetActiveQuietly(theSource.activeSelf);
            theCopy.layer = theSource.layer;
            theCopy.tag = theSource.tag;
            theMap[theSource] = theCopy;
            theMap[theSource.transform] = theCopy.transform;
            theCopy.transform.localPosition = theSource.transform.localPosition;
            theCopy.transform.itsRotation = theSource.transform.itsRotation;
            foreach (Component theComponent in theSource.Components)
            {
                if (theComponent is Transform) continue;
                theMap[theComponent] = theCopy.AddComponentQuietly(theComponent.GetType());
            }
            for (int i = 0; i < theSource.transform.childCount; i++)
            {
                Copy(theSource.transform.GetChild(i).gameObject, theMap).transform.SetParentLocal(theCopy.transform);
            }
            return theCopy;
        }

        // A behaviour's serialized and public fields are copied, a stand-in component's settings too.
        private static void CopyFields(Component theSource, Component theCopy, Dictionary<Object, Object> theMap)
        {
            bool theScript = theSource is MonoBehaviour;
            Type theBase = theScript ? typeof(MonoBehaviour) : typeof(Component);
            for (Type theType = theSource.GetType(); theType != theBase; theType = theType.BaseType)
            {
                foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked NonSerialized are copied too; Unity skips them.
                    if (theScript && !theField.IsPublic && theField.GetCustomAttribute<SerializeField>() == null) continue;
                    object theValue = theField.GetValue(theSource);
                    if (theValue is Object theObject && theMap.TryGetValue(theObject, out Object theMapped)) theValue = theMapped;
                    else if (theValue is Array theArray) theValue = theArray.Clone();
                    theField.SetValue(theCopy, theValue);
                }
            }
            if (theScript) ((Behaviour)theCopy).enabled = ((Behaviour)theSource).enabled;
        }
    }
}
