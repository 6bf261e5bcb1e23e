namespace CyleBex.Core.Interfaces
{
    /// <summary>
    /// An object set up by an explicit Initialize call rather than a constructor, so that Unity (or
    /// a manager) decides when it happens.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// True once Initialize has run.
        /// </summary>
        bool IsInitialized { get; }

        void Initialize();
    }
}
