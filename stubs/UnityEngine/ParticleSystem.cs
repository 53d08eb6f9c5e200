// Stand-in for Unity's ParticleSystem, written for this project (not Unity's code): no
// particles, only the time it plays; played when its object becomes active if it plays on
// awake, stopped after its duration, and with stop action Disable its object goes inactive.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        private float itsDuration = 5f;
        private ParticleSystemStopAction itsStopAction;
        private bool itsPlaying;
        private float itsEndTime;

        public MainModule main => new MainModule(this);

        public void Play()
        {
            itsPlaying = true;
            itsEndTime = Time.time + itsDuration;
        }

        public void Stop()
        {
            if (!itsPlaying) return;
            itsPlaying = false;
            if (itsStopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
        }

        public void Clear() { }

        internal void Tick()
        {
            if (itsPlaying && itsEndTime <= Time.time) Stop();
        }

        internal override void OnActivate()
        {
            if (playOnAwake) Play();
        }

        internal override void OnDeactivate() { itsPlaying = false; }

        internal override string Describe() => itsPlaying ? "particles" : null;

        public struct MainModule
        {
            private readonly ParticleSystem itsSystem;

            internal MainModule(ParticleSystem theSystem) { itsSystem = theSystem; }

            public float duration
            {
                get => itsSystem.itsDuration;
                set => itsSystem.itsDuration = value;
            }

            public ParticleSystemStopAction stopAction
            {
                get => itsSystem.itsStopAction;
                set => itsSystem.itsStopAction = value;
            }
        }
    }
}
