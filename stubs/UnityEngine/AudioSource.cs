// Stand-in for Unity's AudioSource, written for this project (not Unity's code): prints the
// clip played instead of playing it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void PlayOneShot(AudioClip theClip, float theVolume) => Player.Print("sound " + theClip.name);

        public void Play()
        {
            if (clip != null) Player.Print("sound " + clip.name);
        }

        public void Stop() { }
    }
}
