// Stand-ins for the Unity Ads and Unity Analytics services, which are not rebuilt. Ads are
// supported and ready, and showing one reports Finished on the next frame (Failed with the network
// unreachable, GAME_OFFLINE=1, as a video that cannot load); an analytics event is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Log("[ads] shown: " + placementId);
            ShowResult result = Application.internetReachability == NetworkReachability.NotReachable ? ShowResult.Failed : ShowResult.Finished;
            if (options != null && options.resultCallback != null) Engine.Schedule(0, null, () => options.resultCallback(result));
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Engine.Log("[analytics] " + customEventName);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Log("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
