// Stand-in for UnityEngine.PostProcessing (post-processing stack v1): the profile with its vignette settings; no effect
// is applied.
using System;

namespace UnityEngine.PostProcessing
{
    [Serializable]
    public abstract class PostProcessingModel
    {
        [SerializeField] private bool m_Enabled;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    [Serializable]
    public class VignetteModel : PostProcessingModel
    {
        public enum Mode { Classic, Masked }

        [Serializable]
        public struct Settings
        {
            public Mode mode;
            public Color color;
            public Vector2 center;
            public float intensity;
            public float smoothness;
            public float roundness;
            public bool rounded;
            public float opacity;

            public static Settings defaultSettings
            {
                get
                {
                    return new Settings
                    {
                        mode = Mode.Classic, color = new Color(0f, 0f, 0f, 1f), center = new Vector2(0.5f, 0.5f),
                        intensity = 0.45f, smoothness = 0.2f, roundness = 1f, rounded = false, opacity = 1f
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
