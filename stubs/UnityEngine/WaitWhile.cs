// Stand-in for Unity's WaitWhile, written for this project (not Unity's code).
using System;

namespace UnityEngine
{
    public class WaitWhile
    {
        internal readonly Func<bool> itsPredicate;

        public WaitWhile(Func<bool> thePredicate) { itsPredicate = thePredicate; }
    }
}
