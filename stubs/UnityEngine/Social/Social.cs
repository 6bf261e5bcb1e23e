// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine): a local platform. A local user signs
// in; scores are kept in memory per leaderboard (the best per user); the leaderboard UI is printed to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// One static local platform serves every call. A fixed local user signs in unless refused, and
    /// each board maps a user id to that user's best score. Loading sorts a board from high to low
    /// and numbers ranks from 1. These interfaces carry fewer members than Unity's, which also
    /// cover friends, achievements and leaderboard objects.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
    }

    public interface IScore
    {
        long value { get; set; }
        string userID { get; }
        string formattedValue { get; }
        int rank { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>The local platform's switches.</summary>
    public static class LocalPlatform
    {
        /// <summary>When set (tests only), sign-in fails with "Sign-in refused".</summary>
        public static bool RefuseSignIn;

        internal static readonly LocalSocialPlatform Instance = new LocalSocialPlatform();
    }

    internal sealed class LocalUser : ILocalUser
    {
        public string userName { get { return "Local Player"; } }
        public string id { get { return "local-player"; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback) { Authenticate((ok, message) => { if (callback != null) callback(ok); }); }

        public void Authenticate(Action<bool, string> callback)
        {
            if (LocalPlatform.RefuseSignIn)
            {
                authenticated = false;
                if (callback != null) callback(false, "Sign-in refused");
                return;
            }
            authenticated = true;
            if (callback != null) callback(true, null);
        }
    }

    internal sealed class LocalScore : IScore
    {
        public long value { get; set; }
        public string userID { get; internal set; }
        public string formattedValue { get { return value.ToString(); } }
        public int rank { get; internal set; }
    }

    internal sealed class LocalSocialPlatform : ISocialPlatform
    {
        private readonly LocalUser m_User = new LocalUser();
        private readonly Dictionary<string, Dictionary<string, LocalScore>> m_Boards = new Dictionary<string, Dictionary<string, LocalScore>>();

        public ILocalUser localUser { get { return m_User; } }

        /// <summary>Keeps the user's best score on that board; fails when no one is signed in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_User.authenticated) { if (callback != null) callback(false); return; }
            Dictionary<string, LocalScore> entries;
            if (!m_Boards.TryGetValue(board, out entries)) { entries = new Dictionary<string, LocalScore>(); m_Boards[board] = entries; }
            LocalScore old;
            if (!entries.TryGetValue(m_User.id, out old) || score > old.value)
                entries[m_User.id] = new LocalScore { value = score, userID = m_User.id };
            if (callback != null) callback(true);
        }

        internal IScore[] Scores(string board)
        {
            Dictionary<string, LocalScore> entries;
            if (board == null || !m_Boards.TryGetValue(board, out entries)) return new IScore[0];
            var sorted = entries.Values.OrderByDescending(s => s.value).ToArray();
            for (int i = 0; i < sorted.Length; i++) sorted[i].rank = i + 1;
            return sorted.Cast<IScore>().ToArray();
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            if (callback != null) callback(Scores(leaderboardID));
        }

        /// <summary>Prints each leaderboard: a header line, then one line per score.</summary>
        public void ShowLeaderboardUI()
        {
            if (m_Boards.Count == 0) { Console.WriteLine("Leaderboard: no scores"); return; }
            foreach (var board in m_Boards.Keys)
            {
                Console.WriteLine("Leaderboard " + board + ":");
                foreach (var s in Scores(board))
                    Console.WriteLine("  " + s.rank + ". " + (s.userID == m_User.id ? m_User.userName : s.userID) + " " + s.formattedValue);
            }
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get { return LocalPlatform.Instance; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
