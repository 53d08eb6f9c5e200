// Part of the stand-in for Unity, written for this project (not Unity's code):
// a rotation matrix with Unity's Euler order (z, then x, then y).
using System;

namespace UnityEngine
{
    internal struct Rotation
    {
        private double[] itsM;

        /// <summary>
        /// A default Rotation works as the identity; Unity's default Quaternion is all zeros, not
        /// the identity.
        /// </summary>
        private double[] M => itsM ??= new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public static Rotation FromEuler(Vector3 theEuler)
        {
            double theX = theEuler.x * Math.PI / 180, theY = theEuler.y * Math.PI / 180, theZ = theEuler.z * Math.PI / 180;
            double cx = Math.Cos(theX), sx = Math.Sin(theX), cy = Math.Cos(theY), sy = Math.Sin(theY), cz = Math.Cos(theZ), sz = Math.Sin(theZ);
            return new Rotation { itsM = new double[] {
                cy * cz + sy * sx * sz, -cy * sz + sy * sx * cz, sy * cx,
                cx * sz, cx * cz, -sx,
                -sy * cz + cy * sx * sz, sy * sz + cy * sx * cz, cy * cx } };
        }

        public Vector3 ToEuler()
        {
            double[] m = M;
            double theX = Math.Asin(Math.Clamp(-m[5], -1, 1)), theY, theZ;
            if (Math.Cos(theX) > 1e-6)
            {
                theY = Math.Atan2(m[2], m[8]);
                theZ = Math.Atan2(m[3], m[4]);
            }
            else
            {
                theY = Math.Atan2(-m[6], m[0]);
                theZ = 0;
            }
            return new Vector3(Degrees(theX), Degrees(theY), Degrees(theZ));
        }

        private static float Degrees(double theRadians)
        {
            // Angles are rounded to four decimals and wrapped to [0, 360); Unity's eulerAngles
            // share that range but not the rounding.
            double theValue = Math.Round(theRadians * 180 / Math.PI, 4) % 360;
            return (float)(theValue < 0 ? theValue + 360 : theValue);
        }

        public static Rotation operator *(Rotation theA, Rotation theB)
        {
            double[] a = theA.M, b = theB.M, r = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
            return new Rotation { itsM = r };
        }

        public Vector3 Apply(Vector3 theV)
        {
            double[] m = M;
            return new Vector3((float)(m[0] * theV.x + m[1] * theV.y + m[2] * theV.z),
                (float)(m[3] * theV.x + m[4] * theV.y + m[5] * theV.z),
                (float)(m[6] * theV.x + m[7] * theV.y + m[8] * theV.z));
        }

        public Rotation Inverse()
        {
            double[] m = M;
            return new Rotation { itsM = new double[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] } };
        }
    }
}
