// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service here. An ad is ready unless a test
// says otherwise; showing one prints it and reports that it was watched to its end.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options = null)
        {
            System.Console.WriteLine("ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
