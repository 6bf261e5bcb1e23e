/* Unity's Standard Dogma:
 * 
 * Gameobject >> Component >> Script.
 * 
 * Script resides in component attached to gameobject, attached to scene.
 * 
 * OR: Gameobject >> Scriptable Object.
 * 
 * ScriptableObject contains data which can be serialized to/from disk
 * without touching the scene.
 * 
 * This MonoBehaviour based singleton is very similar in implementation
 * to Unity's off-the-shelf singleton, but allows for arbitrary naming
 * of singleton instances.
 */

using UnityEngine;

namespace CyleBex
{
    // T: The inheriting class type. Don't ever use this. Inherit from this
    // instead. Hides backdoor constructor to prevent accidental instantiation.
    // All serialized MonoBehaviour singletons must include this default constructor.    
    // virtual Awake() / OnDestroy() to handle additional logic. Wherever they are called,
    // call base.
    public abstract class SingletonMB<T> : MonoBehaviour where T : SingletonMB<T>
    {
        /* Auto-implemented singleton instance. get/protected set to ensure assignment
           logic ALWAYS occurs in awake, but that instance can be referenced statically
           from any script anywhere.
        */
        public static T Instance { get; protected set; }

        /// <summary>
        /// Defaults to surviving scene loads; override and call SetInstance(false) to keep a
        /// singleton tied to its scene.
        /// </summary>
        protected virtual void SetInstance()
        {
            SetInstance(true);
        }

        /// <summary>Sets the instance if there isn't one already.
        /// Deletes non-matching instances (instances with different instance IDs) of the singleton.</summary>
        protected void SetInstance(bool dontDestroyOnLoad)
        {
            // Unity's != treats a destroyed object as null, so a destroyed earlier instance gets
            // replaced instead of blocking this one.
            if (Instance != null && Instance != this)
            {
                LogWarningWithTypeContext("There's already an instance of this singleton in the scene. Destroying self...");
                // Removes only this component, not its GameObject; the return keeps the duplicate
                // from being assigned.
                DestroyImmediate(this);
                return;
            }

            // We're already the instance.
            if (Instance == this)
                return;

            // The cast holds only when T is the deriving class itself; a class passing some other
            // T throws InvalidCastException here.
            Instance = (T)this;

            // Applies to the component's whole GameObject, which Unity keeps across loads only if
            // it is a root object.
            if (dontDestroyOnLoad)
                DontDestroyOnLoad(this);
        }

        #region Unity Methods
        /// <summary>Shim to ensure we cannot set the singleton instance manually.</summary>
        protected virtual void Awake()
        {
            SetInstance();
        }

        /// <summary>Shim to ensure singleton is cleaned up correctly.</summary>
        protected virtual void OnDestroy()
        {
            // Only the current instance clears the static, so destroying a duplicate leaves
            // Instance untouched.
            if (Instance == this)
                Instance = null;
        }
        #endregion

        #region Logging Helpers
        protected void LogErrorWithTypeContext(string error)
        {
            // The GameObject is passed as context so selecting the log entry highlights it; {1} is
            // the GameObject name, {2} the type T.
            Debug.LogErrorFormat(this.gameObject, "[{1}({2})]: {0}", error, name, typeof(T));
        }

        protected void LogWarningWithTypeContext(string warning)
        {
            Debug.LogWarningFormat(this.gameObject, "[{1}({2})]: {0}", warning, name, typeof(T));
        }

        protected void LogWithTypeContext(string message)
        {
            Debug.LogFormat(this.gameObject, "[{1}({2})]: {0}", message, name, typeof(T));
        }
        #endregion
    }
}
