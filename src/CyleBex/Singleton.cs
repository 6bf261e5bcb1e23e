/* Singleton implements a C# .NET Singleton (as opposed to MonoBehaviour Singleton). This should typically only be used
 * for classes which don't need the scripting engine, such as AssetLoader, Localization, HTTPRequester, etc. Think of these as services.
 *
 * Never constructs an instance of the class of which it is forming a Singleton instance, ensuring zero upstream code changes to
 * transform serialized MonoBehaviour Singletons into structured services.
 */

using UnityEngine;

namespace CyleBex
{
    /// <summary>
    /// The new() constraint needs a public parameterless constructor on T, so T can still be built
    /// directly; only Instance is shared.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        protected static T instance;
        public static T Instance { get { return GetInstance(); } }

        protected static T GetInstance()
        {
            // Built lazily on first access, never before.
            if (instance == null)
                instance = new T();

            return instance;
        }

        #region Convenience Methods
        protected virtual void LogErrorWithTypeContext(string error)
        {
            // {0} is the message, {1} the literal "Singleton", {2} the type name, e.g.
            // "[Singleton(MyService)]: text".
            Debug.LogErrorFormat("[{1}({2})]: {0}", error, "Singleton", typeof(T).Name);
        }

        protected virtual void LogWarningWithTypeContext(string warning)
        {
            Debug.LogWarningFormat("[{1}({2})]: {0}", warning, "Singleton", typeof(T).Name);
        }

        protected virtual void LogWithTypeContext(string message)
        {
            Debug.LogFormat("[{1}({2})]: {0}", message, "Singleton", typeof(T).Name);
        }
        #endregion
    }
}
