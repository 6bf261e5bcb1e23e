// Stand-in for UnityEngine.PostProcessing (post-processing stack v1): the profile with its vignette settings; no effect
// is applied.
using System;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Only vignette intensity is kept; the real stack's models also carry an enabled switch and
    /// further settings.
    /// </summary>
    [Serializable]
    public abstract class PostProcessingModel
    {
    }

    [Serializable]
    public class VignetteModel : PostProcessingModel
    {
        [Serializable]
        public struct Settings
        {
            public float intensity;

            public static Settings defaultSettings
            {
                get
                {
                    return new Settings
                    {
                        intensity = 0.45f
                    };
                }
            }
        }

        [SerializeField] private Settings m_Settings = Settings.defaultSettings;
        public Settings settings { get { return m_Settings; } set { m_Settings = value; } }
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public VignetteModel vignette = new VignetteModel();
    }
}
