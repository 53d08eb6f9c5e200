// Stand-in for Unity's Camera, written for this project (not Unity's code): an orthographic
// camera looking along +z, for the mouse's screen, viewport and world points.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera on an object tagged MainCamera.
        public static Camera main => Player.All<Camera>().FirstOrDefault(theCamera => theCamera.IsRunning && theCamera.gameObject.tag == "MainCamera");

        public Vector3 ScreenToViewportPoint(Vector3 thePoint) => new Vector3(
            (thePoint.x - rect.x * Screen.width) / (rect.width * Screen.width),
            (thePoint.y - rect.y * Screen.height) / (rect.height * Screen.height), thePoint.z);

        public Vector3 ScreenToWorldPoint(Vector3 thePoint)
        {
            Vector3 theViewport = ScreenToViewportPoint(thePoint);
            float theAspect = rect.width * Screen.width / (rect.height * Screen.height);
            return transform.position + new Vector3((theViewport.x * 2f - 1f) * orthographicSize * theAspect,
                (theViewport.y * 2f - 1f) * orthographicSize, thePoint.z);
        }
    }
}
