// Stand-in for Unity's Physics, written for this project (not Unity's code): rays and swept
// spheres against the enabled sphere colliders of active objects, nearest hit first; a
// collider that holds the start is left out, as in Unity.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The mask ~0 takes in every layer; Unity's default for Raycast leaves out the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 theOrigin, Vector3 theDirection, out RaycastHit theHit, float theMaxDistance) =>
            Cast(theOrigin, 0f, theDirection, out theHit, theMaxDistance, ~0);

        public static bool Raycast(Vector3 theOrigin, Vector3 theDirection, out RaycastHit theHit, float theMaxDistance, int theLayerMask) =>
            Cast(theOrigin, 0f, theDirection, out theHit, theMaxDistance, theLayerMask);

        public static bool SphereCast(Vector3 theOrigin, float theRadius, Vector3 theDirection, out RaycastHit theHit, float theMaxDistance, int theLayerMask) =>
            Cast(theOrigin, theRadius, theDirection, out theHit, theMaxDistance, theLayerMask);

        public static Collider[] OverlapSphere(Vector3 thePosition, float theRadius, int theLayerMask) =>
            Colliders(theLayerMask).Where(theCollider => (theCollider.transform.position - thePosition).magnitude <= theCollider.radius + theRadius).ToArray();

        private static SphereCollider[] Colliders(int theLayerMask) =>
            Player.All<SphereCollider>().Where(theCollider => theCollider.IsLive && (theLayerMask & (1 << theCollider.gameObject.layer)) != 0).ToArray();

        private static bool Cast(Vector3 theOrigin, float theRadius, Vector3 theDirection, out RaycastHit theHit, float theMaxDistance, int theLayerMask)
        {
            theHit = default;
            Vector3 theD = theDirection.normalized;
            float theNearest = float.PositiveInfinity;
            foreach (SphereCollider theCollider in Colliders(theLayerMask))
            {
                Vector3 theOffset = theOrigin - theCollider.transform.position;
                float theR = theCollider.radius + theRadius;
                float theC = theOffset.magnitude * theOffset.magnitude - theR * theR;
                if (theC <= 0f) continue;
                float theB = theOffset.x * theD.x + theOffset.y * theD.y + theOffset.z * theD.z;
                float theDisc = theB * theB - theC;
                if (theDisc < 0f) continue;
                float theDistance = -theB - (float)Math.Sqrt(theDisc);
                if (theDistance < 0f || theMaxDistance < theDistance || theNearest <= theDistance) continue;
                theNearest = theDistance;
                theHit = new RaycastHit { distance = theDistance, collider = theCollider };
            }
            return theHit.collider != null;
        }
    }
}
