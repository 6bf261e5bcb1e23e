using CyleBex.Core.Interfaces;
using CyleBex.Events;

/* InitializableSingleton is the companion interface for Singleton which is initialized manually.
 * Generally, there should be some kind of ServiceInitializer (e.g. GameManager.cs) in the scene at boot
 * which waits and ensures everything is done loading before starting the game. At that point, it can
 * call Initialize() on each.
 */
namespace CyleBex
{
    public abstract class InitializableSingletonMB<T> : SingletonMB<T>, IInitializable
        where T : InitializableSingletonMB<T>
    {
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Must be called if the object is not instantiated in the scene graph during play.
        /// Also called in Awake() if this object is instantiated and not initialized.
        /// Prevents accidentally deleting singletons of this
        /// type by ensuring only one singleton per type.
        /// </summary>
        public virtual void Initialize()
        {
            // A repeat call only logs, so InitializedEvent is dispatched at most once per object.
            if (IsInitialized)
            {
                LogWarningWithTypeContext("Initialize called, but this object is already initialized!");
                return;
            }

            // Runs before the dispatch so Instance is already assigned when listeners receive
            // InitializedEvent.
            SetInstance();
            EventDispatcher.Dispatch(InitializedEvent.GetEvent(this));
            IsInitialized = true;
        }

        /// <summary>
        /// Replaces SingletonMB.Awake without calling base, so registration as Instance happens
        /// only through Initialize.
        /// </summary>
        protected override void Awake()
        {
            if (!IsInitialized)
                Initialize();
        }
    }
}
