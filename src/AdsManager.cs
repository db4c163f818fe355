/*
 * Shows Unity Ads in two ways. A rewarded video sends its result to RotatorScript.instance,
 * calling SaveMe only for Finished and SaveMeFailed for anything else, including Skipped. An
 * interstitial is shown only when its placement is ready. instance is set in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public static string rewardedPlacement = "rewardedVideo";
    public static string interstitialPlacement = "video";

    public bool isReady
    {
        get { return Advertisement.IsReady(rewardedPlacement); }
    }

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(rewardedPlacement, options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            RotatorScript.instance.SaveMe();
        }
        else
        {
            RotatorScript.instance.SaveMeFailed();
        }
    }

    public static void ShowInterstial()
    {
        if (Advertisement.IsReady(interstitialPlacement))
        {
            Advertisement.Show(interstitialPlacement);
        }
    }
}
