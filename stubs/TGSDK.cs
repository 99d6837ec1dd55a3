// Stand-in for the ad SDK, which no registry serves: it shows no ad and prints which ad would show.
using System;

namespace Together
{
    public static class TGSDK
    {
        private static bool initialised, preloaded;

        public static void Initialize(string appId, string channelId)
        {
            initialised = true;
        }

        public static void PreloadAd()
        {
            preloaded = initialised;
        }

        public static bool CouldShowAd(string sceneId)
        {
            return initialised && preloaded;
        }

        public static void ShowAd(string sceneId)
        {
            Console.WriteLine("[ad] " + sceneId);
        }
    }
}
