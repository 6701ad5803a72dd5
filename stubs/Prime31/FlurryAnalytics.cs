// Stand-in for the Flurry analytics plug-in (not its code): a session keeps its key and is logged.
using UnityEngine;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static string sessionKey { get; private set; }

        public static void startSession(string apiKey, bool flag)
        {
            sessionKey = apiKey;
            Debug.Log("[Flurry] session started with key " + apiKey);
        }
    }
}
