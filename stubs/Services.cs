// Stand-ins, not the real services: the sign-in and leaderboard service (UnityEngine.Social with
// GooglePlayGames.PlayGamesPlatform), the ad service (UnityEngine.Advertisements) and the Android
// bridge (AndroidJavaClass/AndroidJavaObject). What a person would see goes to the engine's log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    /// <summary>Answers false and keeps nothing until the platform is activated and the user signed in.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = activated;
                callback?.Invoke(authenticated);
            }
        }

        internal static bool activated;
        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        internal static void Reset()
        {
            activated = false;
            user = new LocalUser();
            scores.Clear();
            progress.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : long.MinValue);
                Engine.Log("score posted: " + board + " " + score);
            }
            callback?.Invoke(user.authenticated);
        }

        public static void ReportProgress(string id, double value, Action<bool> callback)
        {
            if (user.authenticated)
            {
                progress[id] = value;
                Engine.Log("achievement posted: " + id + " " + value);
            }
            callback?.Invoke(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            if (user.authenticated) Engine.Log("leaderboard shown: " + string.Join(", ", scores.Select(kv => kv.Key + " " + kv.Value)));
        }

        public static void ShowAchievementsUI()
        {
            if (user.authenticated) Engine.Log("achievements shown: " + string.Join(", ", progress.Select(kv => kv.Key + " " + kv.Value)));
        }
    }

    public class AndroidJavaObject
    {
        static readonly Dictionary<string, string> intentConstants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        readonly string className;
        string action, type;
        readonly List<string> extras = new List<string>();

        /// <summary>
        /// The constructor only records the class name and ignores its arguments, whereas Unity's
        /// creates a Java object through JNI with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>An intent records its action, type and extras and returns itself.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            // Only setAction, setType and putExtra are recorded, and the call returns the object
            // itself when T fits, else default. Unity's Call invokes the named Java method and
            // returns its result.
            if (methodName == "setAction") action = (string)args[0];
            else if (methodName == "setType") type = (string)args[0];
            else if (methodName == "putExtra") extras.Add(args[0] + "=" + args[1]);
            return this is T self ? self : default;
        }

        /// <summary>The current activity's startActivity logs the intent it is given.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (className == "activity" && methodName == "startActivity" && args[0] is AndroidJavaObject intent)
                Engine.Log("share started: " + intent.action + " " + intent.type + " " + string.Join(" ", intent.extras));
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("activity");
            // Besides the current activity, only three Intent constants are known, and any other
            // field throws KeyNotFoundException. Unity reads the Java static field itself.
            return (T)(object)intentConstants[fieldName];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    /// <summary>Before Initialize a show fails; after it the ad plays to the end.</summary>
    public static class Advertisement
    {
        public static bool isInitialized;
        /// <summary>
        /// The game id is ignored and isInitialized turns true at once, whereas the Unity Ads SDK
        /// starts asynchronously with that id.
        /// </summary>
        public static void Initialize(string gameId) { isInitialized = true; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Engine.Log("ad shown: " + placementId + " " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.activated = true;
            return instance;
        }
    }
}

// Bare declarations of the Google Play types that src/'s interfaces name; nothing calls their members.
namespace GooglePlayGames.BasicApi
{
    public class PlayerStats { }
    public class PlayGamesClientConfiguration { }
    public enum CommonStatusCodes { Success }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
