/// <summary>
/// The game's global values, loaded from PlayerPrefs on first use (Constants.Globals.AutoLoad)
/// and written back by the Save methods. Score is the current round's count and is never saved.
/// </summary>
public static class Global
{
    /// <summary>
    /// Saves every global value.
    /// </summary>
    public static void SaveGlobals()
    {
        // Int.Save and Bool.Save each end with PlayerPrefs.Save, so the prefs are flushed twice.
        // If Int has not been touched yet, this call first runs its static constructor, which with
        // AutoLoad on reads the stored values, so they are written back unchanged.
        Int.Save();
        Bool.Save();
    }

    public static class Int
    {
        /// <summary>
        /// Score is neither loaded nor saved, so it starts at 0 on every run.
        /// </summary>
        public static int Score;
        public static int HighScore;
        public static int Tips;

        /// <summary>
        /// Runs before the first read or write of any value here.
        /// </summary>
        static Int()
        {
            // With AutoLoad off the fields keep their defaults of 0, and a later Save writes those
            // zeros over the stored values.
            if (Constants.Globals.AutoLoad)
                Load();
        }

        private static void Load()
        {
            HighScore = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.HighScore);
            Tips = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.Tips);
        }

        public static void Save()
        {
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.HighScore, HighScore);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.Tips, Tips);
            // PlayerPrefs.Save writes the values set above to disk now rather than at application
            // quit, so they survive a crash that comes after this call.
            UnityEngine.PlayerPrefs.Save();
        }
    }

    public static class Bool
    {
        public static bool ShowTutorial;
        public static bool ShowSkinTutorial;
        public static bool ShowCreditTutorial;
        public static bool HapticsEnabled;
        public static bool MuteMusic;
        public static bool MuteSound;

        static Bool()
        {
            // As in Int, Load runs only when AutoLoad is on; otherwise every flag starts false,
            // ShowTutorial included, until code sets it, and Save then stores those false values.
            if (Constants.Globals.AutoLoad)
                Load();
        }

        private static void Load()
        {
            ShowTutorial = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.ShowTutorial);
            ShowSkinTutorial = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.ShowSkinTutorial);
            ShowCreditTutorial = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.ShowCreditTutorial);
            HapticsEnabled = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.HapticsEnabled);
            MuteMusic = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.MuteMusic);
            MuteSound = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.MuteSound);
        }

        public static void Save()
        {
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.ShowTutorial, ShowTutorial);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.ShowSkinTutorial, ShowSkinTutorial);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.ShowCreditTutorial, ShowCreditTutorial);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.HapticsEnabled, HapticsEnabled);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.MuteMusic, MuteMusic);
            PlayerPrefHelper.SetValue(Constants.PlayerPrefs.MuteSound, MuteSound);
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
