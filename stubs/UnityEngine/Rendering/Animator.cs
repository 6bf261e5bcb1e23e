// Stand-in for UnityEngine (Unity engine): Animator. Keeps parameter values and records triggers; plays no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1f;
        [System.NonSerialized] private Dictionary<string, object> m_Params = new Dictionary<string, object>();
        [System.NonSerialized] private HashSet<string> m_Triggers = new HashSet<string>();
        [System.NonSerialized] private List<string> m_TriggerLog = new List<string>();

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        /// <summary>The state last asked for with Play.</summary>
        public string currentState { get; private set; }
        /// <summary>Every trigger set, in order.</summary>
        public IList<string> triggerHistory { get { return TriggerLog.AsReadOnly(); } }

        private Dictionary<string, object> Params { get { if (m_Params == null) m_Params = new Dictionary<string, object>(); return m_Params; } }
        private HashSet<string> Triggers { get { if (m_Triggers == null) m_Triggers = new HashSet<string>(); return m_Triggers; } }
        private List<string> TriggerLog { get { if (m_TriggerLog == null) m_TriggerLog = new List<string>(); return m_TriggerLog; } }

        public void SetTrigger(string name) { Triggers.Add(name); TriggerLog.Add(name); }
        public void ResetTrigger(string name) { Triggers.Remove(name); }
        /// <summary>True while the trigger is set and not reset.</summary>
        public bool IsTriggerSet(string name) { return Triggers.Contains(name); }

        public void SetBool(string name, bool value) { Params[name] = value; }
        public bool GetBool(string name) { object v; return Params.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { Params[name] = value; }
        public float GetFloat(string name) { object v; return Params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int value) { Params[name] = value; }
        public int GetInteger(string name) { object v; return Params.TryGetValue(name, out v) && v is int ? (int)v : 0; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
    }
}
