// Stand-in for Unity's Coroutine, written for this project (not Unity's code):
// a running routine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour itsOwner;
        internal IEnumerator itsRoutine;
        internal string itsMethodName;
        internal object itsWait;
        internal float itsWaitStart;
        internal bool itsDone;

        internal bool Ready() => itsWait switch
        {
            WaitForSeconds theWait => Time.time >= itsWaitStart + theWait.itsSeconds - 1e-4f,
            WaitWhile theWait => !theWait.itsPredicate(),
            _ => true
        };

        internal void Step()
        {
            bool theMore = Player.Invoke(itsOwner, () => itsRoutine.MoveNext()) is true;
            if (itsDone) return;
            itsDone = !theMore;
            itsWait = theMore ? itsRoutine.Current : null;
            itsWaitStart = Time.time;
        }
    }
}
