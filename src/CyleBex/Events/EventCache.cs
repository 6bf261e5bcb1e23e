/*
 * Keeps one instance of each common event for the whole run. The events without data are public
 * readonly fields that callers pass straight to the dispatcher. The three that carry data are
 * private and handed out through Get methods, which overwrite the fields first. Because every Get
 * call returns the same object, two calls before one dispatch leave only the second call's values:
 * GetMuteEvent(Music, true) followed by GetMuteEvent(Sfx, false) makes both references read Sfx,
 * false.
 */
namespace CyleBex.Events
{
    /// <summary>
    /// Shared event instances, so dispatching common events allocates nothing. The Get methods
    /// fill in and return one shared instance each, so listeners must not keep an event past its
    /// dispatch.
    /// </summary>
    public static class EventCache
    {
        public static readonly GameInitEvent GameInit = new GameInitEvent();
        public static readonly GameResetEvent GameReset = new GameResetEvent();
        public static readonly GameStartedEvent GameStarted = new GameStartedEvent();
        public static readonly GameStoppedEvent GameStopped = new GameStoppedEvent();
        public static readonly PlatePickupEvent PlatePickup = new PlatePickupEvent();
        public static readonly PlateDeliveredEvent PlateDelviered = new PlateDeliveredEvent();
        public static readonly PauseEvent Pause = new PauseEvent();
        public static readonly UnpauseEvent Unpause = new UnpauseEvent();
        public static readonly ForceSkinChangedEvent ForceSkinChanged = new ForceSkinChangedEvent();

        /// <summary>
        /// Kept private, so the only way to reach these is through the Get methods below, each of
        /// which sets every data field before returning.
        /// </summary>
        private static readonly MuteEvent muteEvent = new MuteEvent();
        /// <summary>
        /// Built with null passed to its constructor; GetSkinChangedEvent assigns Skin before every
        /// return.
        /// </summary>
        private static readonly SkinChangedEvent skinChangedEvent = new SkinChangedEvent(null);
        private static readonly TutorialEvent tutorialEvent = new TutorialEvent();

        public static MuteEvent GetMuteEvent(AudioMixerType mixerType, bool muted)
        {
            muteEvent.MixerType = mixerType;
            muteEvent.Muted = muted;
            return muteEvent;
        }

        public static SkinChangedEvent GetSkinChangedEvent(UnlockableSkin skin)
        {
            skinChangedEvent.Skin = skin;
            return skinChangedEvent;
        }

        public static TutorialEvent GetTutorialEvent(bool shown)
        {
            tutorialEvent.Shown = shown;
            return tutorialEvent;
        }
    }
}
