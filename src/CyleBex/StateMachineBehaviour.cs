/*
 * Drives an enum-keyed state machine: subclasses implement the three hooks, SetState switches
 * states through them, and Update forwards the current state each frame.
 */
namespace CyleBex
{
    /// <summary>
    /// A simple implementation of a state machine MonoBehaviour.
    /// </summary>
    public abstract class StateMachineBehaviour<TEnum> : MSBehaviour
    {
        public TEnum State { get; private set; }
        protected TEnum lastState;

        public virtual void SetState(TEnum state)
        {
            // Leave runs before State changes, so it sees the outgoing value; setting the same
            // state again still runs both hooks.
            LeaveState(State);
            lastState = State;
            State = state;
            EnterState(State);
        }

        #region Abstract State Methods
        protected abstract void LeaveState(TEnum state);
        protected abstract void EnterState(TEnum state);
        protected abstract void UpdateState(TEnum state); // Update() will be called.
        #endregion

        #region Unity Methods
        protected virtual void Update()
        {
            UpdateState(State);
        }
        #endregion
    }
}
