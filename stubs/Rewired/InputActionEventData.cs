// Stand-in for Rewired (input): the data passed to input event delegates, and the event and loop kinds.
namespace Rewired
{
    public struct InputActionEventData
    {
        public readonly string actionName;

        internal InputActionEventData(string actionName)
        {
            this.actionName = actionName;
        }
    }

    public enum InputActionEventType
    {
        Update,
        ButtonJustPressed,
        ButtonJustReleased
    }

    public enum UpdateLoopType
    {
        Update
    }
}
