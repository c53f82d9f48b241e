// Stand-ins for the Android plug-in's analytics, Google sign-in and leaderboards (SA.Android.*),
// written for this project; not the plug-in's code. There is no device or Google account here:
// analytics events and leaderboard scores are printed, and sign-in answers not signed in.
using System;
using SA.Android.GMS.Common;

namespace SA.Android.Firebase.Analytics
{
    public static class AN_FirebaseAnalytics
    {
        public static void LogEvent(string eventName) { Console.WriteLine("[analytics] " + eventName); }
    }
}

namespace SA.Android.GMS.Common
{
    public class AN_GoogleSignInResult
    {
        internal AN_GoogleSignInResult(string error) { Error = error; }
        public string Error { get; }
        public bool IsSucceeded { get { return Error == null; } }
    }
}

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInOptions
    {
        public const int DEFAULT_GAMES_SIGN_IN = 1;

        public class Builder
        {
            public Builder(int option) { }
            public void RequestId() { }
            public void RequestEmail() { }
            public void RequestProfile() { }
            public AN_GoogleSignInOptions Build() { return new AN_GoogleSignInOptions(); }
        }
    }

    public class AN_GoogleSignInClient
    {
        /// <summary>Answers not signed in: this machine has no Google account.</summary>
        public void SignIn(Action<AN_GoogleSignInResult> callback)
        {
            Console.WriteLine("[google] sign-in: not signed in (no account on this machine)");
            callback(new AN_GoogleSignInResult("no Google account on this machine"));
        }
    }

    public static class AN_GoogleSignIn
    {
        public static AN_GoogleSignInClient GetClient(AN_GoogleSignInOptions options) { return new AN_GoogleSignInClient(); }
    }
}

namespace SA.Android.GMS.Games
{
    public class AN_LeaderboardsClient
    {
        public void SubmitScore(string leaderboardId, long score, string scoreTag)
        {
            Console.WriteLine("[leaderboard] " + leaderboardId + " score " + score);
        }
    }

    public static class AN_Games
    {
        public static AN_LeaderboardsClient GetLeaderboardsClient() { return new AN_LeaderboardsClient(); }
    }
}
