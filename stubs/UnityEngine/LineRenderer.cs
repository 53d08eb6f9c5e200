// Stand-in for Unity's LineRenderer, written for this project (not Unity's code): a line of
// two points in local space.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] itsPositions = new Vector3[2];

        public void SetPosition(int theIndex, Vector3 thePosition) { itsPositions[theIndex] = thePosition; }

        internal override string Draw() => $"line {itsPositions[0]} to {itsPositions[1]}";
    }
}
