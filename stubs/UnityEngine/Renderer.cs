// Stand-in for Unity's Renderer, written for this project (not Unity's code): what it would
// draw is shown by the show command.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        internal override string Describe() => enabled ? Draw() : null;

        internal virtual string Draw() => null;
    }
}
