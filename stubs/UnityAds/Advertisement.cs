// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network. An ad is always ready and reports that it
// was watched to the end; a test may set NextResult to have it report skipped or failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult NextResult = ShowResult.Finished;
        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
        }
    }
}
