// Stand-in for Unity's Behaviour, written for this project (not Unity's code).
namespace UnityEngine
{
    /// <summary>
    /// Disabling a running behaviour calls OnDisabled, but enabling one calls nothing, unlike
    /// Unity, which sends OnEnable.
    /// </summary>
    public class Behaviour : Component
    {
        private bool itsEnabled = true;

        public bool enabled
        {
            get => itsEnabled;
            set
            {
                bool theWasRunning = IsRunning;
                itsEnabled = value;
                if (theWasRunning && !IsRunning) OnDisabled();
            }
        }

        internal bool IsRunning => itsEnabled && !itsDestroyed && gameObject.activeInHierarchy;

        internal virtual void OnDisabled() { }

        internal override string Describe() => itsEnabled ? Draw() : null;

        internal virtual string Draw() => null;
    }
}
