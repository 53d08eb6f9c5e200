// Stand-in for Unity's MeshRenderer, written for this project (not Unity's code).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        public Material material { get; set; }

        internal override string Draw() => "mesh " + material?.name;
    }
}
