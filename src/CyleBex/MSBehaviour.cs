using CyleBex.Core.Interfaces;

namespace CyleBex
{
    /// <summary>
    /// This is intended as a replacement for the base MonoBehaviour. It serves the same functionality, but is
    /// more extensible because it implements IInitializable to ensure constructors are never called by hand. Instead let Unity handle this!
    /// Essentially, Awake() calls Initialize() to prevent accidentally initializing.
    /// </summary>
    public abstract class MSBehaviour : UnityEngine.MonoBehaviour, IInitializable
    {
        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// Overrides must call base or set IsInitialized themselves, otherwise the flag stays
        /// false.
        /// </summary>
        public virtual void Initialize()
        {
            // Client constructing scripts here? Use Awake instead.
            this.IsInitialized = true;
        }

        /// <summary> 
        /// This is public in MonoBehaviour, but should never be called by hand. Always let Unity handle this!
        /// Essentially, Awake() calls Initialize() to prevent accidentally initializing.
        /// Client constructing scripts here? Use Awake instead.
        /// </summary>
        protected virtual void Awake()
        {
            // Skipped when Initialize already ran by hand, for example on an object that was
            // inactive until now.
            if (!IsInitialized)
                Initialize();
        }
    }
}
