/*
 * Thin static wrappers over Rewired's ReInput. They expose the system player and player 0, and
 * register or remove input-event callbacks on them. The Player and System variants pick the target
 * player and then go through AddListener or RemoveListener.
 */
using System;

namespace CyleBex.Utility
{
    using Rewired;
    public static class RewiredHelper
    {
        /// <summary>
        /// Rewired must be ready before the player properties are read.
        /// </summary>
        public static bool IsReady => ReInput.isReady;
        public static Player System => ReInput.players.GetSystemPlayer();
        /// <summary>
        /// Always player index 0, the single gameplay player.
        /// </summary>
        public static Player Player => ReInput.players.GetPlayer(0);

        /// <summary>
        /// By default fires every frame during the normal Update loop while the named action is
        /// active.
        /// </summary>
        public static void AddPlayerListener(
            Action<InputActionEventData> callback,
            string actionName,
            InputActionEventType eventType = InputActionEventType.Update,
            UpdateLoopType updateLoop = UpdateLoopType.Update
        )
        {
            AddListener(Player, callback, actionName, eventType, updateLoop);
        }

        public static void AddSystemListener(
            Action<InputActionEventData> callback,
            string actionName,
            InputActionEventType eventType = InputActionEventType.Update,
            UpdateLoopType updateLoop = UpdateLoopType.Update
        )
        {
            AddListener(System, callback, actionName, eventType, updateLoop);
        }

        public static void AddListener(
            Player player,
            Action<InputActionEventData> callback,
            string actionName,
            InputActionEventType eventType,
            UpdateLoopType updateLoop
        )
        {
            player.AddInputEventDelegate(
                callback,
                updateLoop,
                eventType,
                actionName
            );
        }

        public static void RemovePlayerListener(Action<InputActionEventData> callback)
        {
            RemoveListener(Player, callback);
        }

        public static void RemoveSystemListener(Action<InputActionEventData> callback)
        {
            RemoveListener(System, callback);
        }

        /// <summary>
        /// Removes the callback by delegate alone, with no action name or event type.
        /// </summary>
        public static void RemoveListener(Player player, Action<InputActionEventData> callback)
        {
            player.RemoveInputEventDelegate(callback);
        }
    }
}
