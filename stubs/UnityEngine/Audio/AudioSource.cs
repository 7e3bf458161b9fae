// Stand-in for Unity's audio (UnityEngine): a source that "plays" for its clip's length in real time (no sound). Not Unity's code.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float time;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = clip != null; time = 0; }
        public void Stop() { playing = false; time = 0; }

        internal override void EngineUpdate()
        {
            if (!playing) return;
            time += Time.unscaledDeltaTime;
            if (clip == null) playing = false;
            else if (time >= clip.length)
            {
                if (loop && clip.length > 0) time %= clip.length;
                else playing = false;
            }
        }
    }
}
