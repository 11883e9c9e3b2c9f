using UnityEngine;
using UnityEngine.Advertisements;

public class AdCallerScript : MonoBehaviour
{
    public static bool availibleVideo;
    public static bool watch;
    public static bool watched;
    public static bool showInterstitial;

    void Update()
    {
        availibleVideo = Advertisement.IsReady("rewardedVideo");

        if (watch)
        {
            watch = false;
            if (availibleVideo)
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
            }
        }

        if (showInterstitial)
        {
            showInterstitial = false;
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            watched = true;
        }
    }
}
