// Stand-in for Unity's UI Text, written for this project (not Unity's code).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        internal override string Draw() => $"text \"{text}\"" + Alpha;
    }
}
