// Stand-in for UnityEngine (Unity engine): AudioClip. Holds only its length; no samples.
namespace UnityEngine
{
    public enum AudioDataLoadState { Loaded = 2 }

    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        /// <summary>Length in seconds: samples / frequency.</summary>
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>Unloaded until LoadAudioData (playing does not need it).</summary>
        public AudioDataLoadState loadState { get; private set; }

        public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }

        /// <summary>Host: makes a silent clip of the given length in samples.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }
}
