// Stand-in for Rewired (input): Player, its action values and its input event delegates.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public class Player
    {
        sealed class Registration
        {
            public Action<InputActionEventData> callback;
            public UpdateLoopType updateLoop;
            public InputActionEventType eventType;
            public string actionName;
        }

        readonly int id;
        readonly List<string> actionNames;
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly Dictionary<string, float> previousValues = new Dictionary<string, float>();
        readonly List<Registration> registrations = new List<Registration>();

        /// <summary>
        /// The actions are fixed here by name, whereas in Rewired a player's actions come from the
        /// Input Manager's configuration.
        /// </summary>
        internal Player(int id, params string[] actions)
        {
            this.id = id;
            actionNames = new List<string>(actions);
            foreach (string action in actions)
            {
                values[action] = 0f;
                previousValues[action] = 0f;
            }
        }

        public float GetAxis(string actionName)
        {
            return Value(actionName);
        }

        public bool GetButton(string actionName)
        {
            return Value(actionName) != 0f;
        }

        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            // This stub only prints the request, while Rewired drives the motor of the player's
            // assigned controllers.
            Console.WriteLine("[Vibration] player " + id + " motor " + motorIndex + " level " + motorLevel + " for " + duration + " s");
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, string actionName)
        {
            registrations.Add(new Registration { callback = callback, updateLoop = updateLoop, eventType = eventType, actionName = actionName });
        }

        /// <summary>
        /// Removes the callback from every action it was registered on.
        /// </summary>
        public void RemoveInputEventDelegate(Action<InputActionEventData> callback)
        {
            registrations.RemoveAll(r => r.callback == callback);
        }

        internal bool HasAction(string actionName)
        {
            return values.ContainsKey(actionName);
        }

        internal string ActionList()
        {
            return string.Join(", ", actionNames);
        }

        internal void SetValue(string actionName, float value)
        {
            values[actionName] = value;
        }

        float Value(string actionName)
        {
            float value;
            if (!values.TryGetValue(actionName, out value))
                throw new ArgumentException("Player " + id + " has no action '" + actionName + "' (it has " + ActionList() + ").", "actionName");
            return value;
        }

        /// <summary>
        /// Runs once a frame: fires the Update-loop delegates whose event happened this frame,
        /// comparing each action's value with the previous frame's.
        /// </summary>
        internal void FireEvents()
        {
            // The values of this frame: a listener that changes a value fires nothing until the next frame.
            var current = new Dictionary<string, float>(values);
            foreach (Registration r in registrations.ToArray())
            {
                // Skip delegates that an earlier listener removed in this frame.
                if (!registrations.Contains(r) || r.updateLoop != UpdateLoopType.Update)
                    continue;
                float now, before;
                if (!current.TryGetValue(r.actionName, out now))
                    continue;
                before = previousValues[r.actionName];
                bool fire;
                switch (r.eventType)
                {
                    case InputActionEventType.Update:
                        fire = true;
                        break;
                    case InputActionEventType.ButtonJustPressed:
                        fire = before == 0f && now != 0f;
                        break;
                    case InputActionEventType.ButtonJustReleased:
                        fire = before != 0f && now == 0f;
                        break;
                    default:
                        fire = false;
                        break;
                }
                if (fire)
                    r.callback(new InputActionEventData(r.actionName));
            }
            foreach (KeyValuePair<string, float> pair in current)
                previousValues[pair.Key] = pair.Value;
        }
    }
}
