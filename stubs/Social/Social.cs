// Stand-in for the engine's Social API (sign-in and leaderboards): no service is reached, so sign-in
// and score reports answer failure.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public sealed class LocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: sign-in failed (no service)");
                callback(false);
            }
        }

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " to " + board + " not reported (no service)");
            callback(false);
        }
    }
}
