// Stand-in for Unity's RectTransform, written for this project (not Unity's code):
// the anchored position is the local place in x and y.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
