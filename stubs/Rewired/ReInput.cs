// Stand-in for Rewired (input): ReInput, the entry point to the players and their actions.
using System;

namespace Rewired
{
    public static class ReInput
    {
        static readonly Player player0 = new Player(0, "Horizontal", "Horn", "Restart");
        static readonly Player systemPlayer = new Player(9999999, "Pause", "MuteAll", "MuteSFX", "MuteMusic", "TutorialNext");
        static readonly PlayerHelper playerHelper = new PlayerHelper();

        static ReInput()
        {
            // Input events are raised once a frame, before the components' Update.
            UnityEngine.Engine.BeforeUpdate += OnBeforeUpdate;
        }

        public static bool isReady
        {
            get { return true; }
        }

        public static PlayerHelper players
        {
            get { return playerHelper; }
        }

        /// <summary>
        /// Host: sets the current value of an action (the device's state) on the player that has it.
        /// </summary>
        public static void SetActionValue(string action, float value)
        {
            if (player0.HasAction(action))
                player0.SetValue(action, value);
            else if (systemPlayer.HasAction(action))
                systemPlayer.SetValue(action, value);
            else
                throw new ArgumentException("Unknown Rewired action '" + action + "': player 0 has " + player0.ActionList()
                    + "; the system player has " + systemPlayer.ActionList() + ".", "action");
        }

        static void OnBeforeUpdate()
        {
            player0.FireEvents();
            systemPlayer.FireEvents();
        }

        public sealed class PlayerHelper
        {
            internal PlayerHelper() { }

            public Player GetPlayer(int playerId)
            {
                if (playerId != 0)
                    throw new ArgumentOutOfRangeException("playerId", "Only player 0 exists.");
                return player0;
            }

            public Player GetSystemPlayer()
            {
                return systemPlayer;
            }
        }
    }
}
