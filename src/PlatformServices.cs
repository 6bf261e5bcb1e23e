using CyleBex;
using CyleBex.Events;
using CyleBex.PlatformTools;
using UnityEngine;

/// <summary>
/// Sign-in and the leaderboard through the engine's social platform. Results come back through
/// events (sign-in) or callbacks (scores), whenever the platform answers.
/// </summary>
public class PlatformServices : Singleton<PlatformServices>
{
    private const string SignInFailedMessage = "Sign-in failed.";
    private const string NotSignedInMessage = "Not signed in! Sign in to see the leaderboard.";

    private static string LeaderboardID { get { return Constants.PlatformLeaderboards.PlatezDelivered.ID; } }

    private bool IsSignedIn { get { return Social.localUser.authenticated; } }

    /// <summary>
    /// Signs the local user in, then dispatches PlatformServicesAuthenticatedEvent, or
    /// PlatformSignInFailedEvent with the platform's reason.
    /// </summary>
    public void SignIn()
    {
        Social.localUser.Authenticate((bool success, string error) =>
        {
            if (success)
            {
                LogWithTypeContext("Signed in as " + Social.localUser.userName);
                EventDispatcher.Dispatch(new PlatformServicesAuthenticatedEvent());
            }
            else
            {
                // The platform's own reason is shown when it gives one.
                string message = string.IsNullOrEmpty(error) ? SignInFailedMessage : SignInFailedMessage + " " + error;
                LogWarningWithTypeContext(message);
                EventDispatcher.Dispatch(new PlatformSignInFailedEvent() { Message = message });
            }
        });
    }

    /// <summary>
    /// Reports the score to the leaderboard; does nothing while signed out.
    /// </summary>
    public void ReportScore(int score)
    {
        if (!IsSignedIn)
            return;

        Social.ReportScore(score, LeaderboardID, success =>
        {
            if (!success)
                LogWarningWithTypeContext("Reporting score " + score + " failed.");
        });
    }

    /// <summary>
    /// Loads the leaderboard and calls back with the signed-in user's score. No callback comes
    /// while signed out or when the user has no score there.
    /// </summary>
    public void GetHighScore(System.Action<int> onLoaded)
    {
        if (!IsSignedIn)
            return;

        Social.LoadScores(LeaderboardID, scores =>
        {
            string userID = Social.localUser.id;
            for (int i = 0; i < scores.Length; i++)
            {
                if (scores[i].userID == userID)
                {
                    onLoaded((int)scores[i].value);
                    return;
                }
            }
        });
    }

    /// <summary>
    /// Shows the platform's leaderboard, or dispatches PlatformServicesNotAuthenticatedEvent while
    /// signed out.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (IsSignedIn)
            Social.ShowLeaderboardUI();
        else
            EventDispatcher.Dispatch(new PlatformServicesNotAuthenticatedEvent() { Message = NotSignedInMessage });
    }
}
