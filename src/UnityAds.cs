/*
 * Shows the rewarded video placement through Unity Ads and reports the outcome through callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    private const string rewardedId = "rewardedVideo";

    public void ShowRewarded(System.Action onSuccess, System.Action onFail = null)
    {
        // onSuccess runs only when the ad plays to the end; a skipped or failed show, or a
        // placement that is not ready, runs onFail if one is given. Both callbacks may be null.
        if (Advertisement.IsReady(rewardedId))
        {
            var options = new ShowOptions();
            options.resultCallback = (result) =>
            {
                if (result == ShowResult.Finished)
                {
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
                else if (onFail != null)
                {
                    onFail();
                }
            };

            Advertisement.Show(rewardedId, options);
        }
        else
        {
            if (onFail != null)
            {
                onFail();
            }
        }
    }
}
