using CyleBex.Core.Interfaces;
using CyleBex.Events;
using UnityEngine;

namespace CyleBex
{
    /// <summary>
    /// Serializable singletons for configuration.
    /// </summary>
    public abstract class InitializableScriptableObject : ScriptableObject, IInitializable
    {
        public bool IsInitialized { get; protected set; }

        /// <summary>
        /// Must be called if the object is not instantiated in the scene graph during play.
        /// Also called in Awake() if this object is instantiated and not initialized.
        /// </summary>
        public virtual void Initialize()
        {
            if (IsInitialized)
                return;

            // The event fires before IsInitialized is set, so listeners still see false; the guard
            // above makes later calls no-ops.
            CyleBex.Events.EventDispatcher.Dispatch(InitializedEvent.GetEvent(this));
            IsInitialized = true;
        }

        void Awake()
        {
            if (!IsInitialized)
                Initialize();
        }
    }
}
