// Stand-in for UnityEngine (Unity engine): Animator. Records triggers; plays no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [System.NonSerialized] private HashSet<string> m_Triggers = new HashSet<string>();

        private HashSet<string> Triggers { get { if (m_Triggers == null) m_Triggers = new HashSet<string>(); return m_Triggers; } }

        public void SetTrigger(string name) { Triggers.Add(name); }
    }
}
