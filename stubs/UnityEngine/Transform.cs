// Stand-in for Unity's Transform, written for this project (not Unity's code):
// the hierarchy, local and world places and rotations; no scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Find matches only a direct child's exact name, so a path such as "a/b" finds nothing here,
    /// unlike Unity, whose Find follows a slash-separated path down through the children.
    /// </summary>
    public class Transform : Component
    {
        private Transform itsParent;
        internal readonly List<Transform> itsChildren = new List<Transform>();
        private Vector3 itsLocalPosition;
        internal Rotation itsRotation;

        private Rotation WorldRotation => itsParent == null ? itsRotation : itsParent.WorldRotation * itsRotation;

        // Setting the parent keeps the world place.
        public Transform parent
        {
            get => itsParent;
            set
            {
                Vector3 thePosition = position;
                Rotation theRotation = WorldRotation;
                SetParentLocal(value);
                itsRotation = itsParent == null ? theRotation : itsParent.WorldRotation.Inverse() * theRotation;
                position = thePosition;
            }
        }

        internal void SetParentLocal(Transform theParent)
        {
            bool theWasActive = gameObject.activeInHierarchy;
            itsParent?.itsChildren.Remove(this);
            itsParent = theParent;
            itsParent?.itsChildren.Add(this);
            if (theWasActive && !gameObject.activeInHierarchy) gameObject.Deactivate();
            else if (!theWasActive && gameObject.activeInHierarchy) gameObject.Activate();
        }

        public int childCount => itsChildren.Count;

        public Transform GetChild(int theIndex) => itsChildren[theIndex];

        // Direct children only, inactive ones too.
        public Transform Find(string theName) => itsChildren.Find(theChild => theChild.gameObject.name == theName);

        public Vector3 localPosition
        {
            get => itsLocalPosition;
            set => itsLocalPosition = value;
        }

        public Vector3 position
        {
            get => itsParent == null ? itsLocalPosition : itsParent.position + itsParent.WorldRotation.Apply(itsLocalPosition);
            set => itsLocalPosition = itsParent == null ? value : itsParent.InverseTransformPoint(value);
        }

        public Vector3 localEulerAngles
        {
            get => itsRotation.ToEuler();
            set => itsRotation = Rotation.FromEuler(value);
        }

        public Vector3 up => WorldRotation.Apply(new Vector3(0f, 1f, 0f));

        public Vector3 forward => WorldRotation.Apply(new Vector3(0f, 0f, 1f));

        // Turns in local space.
        public void Rotate(Vector3 theEuler) { itsRotation = itsRotation * Rotation.FromEuler(theEuler); }

        public Vector3 InverseTransformPoint(Vector3 thePoint) => WorldRotation.Inverse().Apply(thePoint - position);
    }
}
