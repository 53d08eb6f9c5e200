// Stand-in for Unity's Material, written for this project (not Unity's code): a name only.
namespace UnityEngine
{
    public class Material : Object { }
}
