// Stand-in for Unity's ParticleSystemStopAction, written for this project (not Unity's code).
namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable }
}
