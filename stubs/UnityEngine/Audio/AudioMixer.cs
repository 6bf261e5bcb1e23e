// Stand-in for UnityEngine.Audio (Unity engine): AudioMixer and AudioMixerGroup. The mixer keeps its exposed parameters
// and named groups; it mixes nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : ScriptableObject
    {
        [System.NonSerialized] private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        [SerializeField] private List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        /// <summary>Host: a mixer with a "Master" group and a child group per name given.</summary>
        public static AudioMixer Create(string name, params string[] groupNames)
        {
            var mixer = CreateInstance<AudioMixer>();
            mixer.name = name;
            mixer.AddGroup("Master", "Master");
            foreach (var g in groupNames)
                if (g != "Master") mixer.AddGroup(g, "Master/" + g);
            return mixer;
        }

        private void AddGroup(string groupName, string path)
        {
            m_Groups.Add(new AudioMixerGroup(this, groupName, path));
        }

        public bool SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_Parameters.TryGetValue(name, out value);
        }

        /// <summary>Groups whose path (e.g. "Master/Music") starts with the given sub-path, or whose name equals it.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            var found = new List<AudioMixerGroup>();
            foreach (var g in m_Groups)
                if (string.IsNullOrEmpty(subPath) || g.Path.StartsWith(subPath, System.StringComparison.OrdinalIgnoreCase)
                    || string.Equals(g.name, subPath, System.StringComparison.OrdinalIgnoreCase))
                    found.Add(g);
            return found.ToArray();
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(AudioMixer mixer, string name, string path)
        {
            this.name = name;
            Path = path;
        }

        internal string Path { get; private set; }
    }
}
