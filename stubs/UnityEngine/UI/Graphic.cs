// Stand-in for Unity's UI Graphic, written for this project (not Unity's code): a colour.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        internal string Alpha => color.a < 1f ? System.FormattableString.Invariant($" alpha {color.a:0.00}") : "";
    }
}
