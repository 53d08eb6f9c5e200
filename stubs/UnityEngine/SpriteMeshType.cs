// Stand-in for Unity's SpriteMeshType, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum SpriteMeshType { FullRect }
}
