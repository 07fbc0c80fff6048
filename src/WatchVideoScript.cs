/*
 * Rewarded-video dialog: showing calls AdsUtility, and cancelling sets time scale back to 1 and
 * hides the dialog.
 */
using UnityEngine;

public class WatchVideoScript : MonoBehaviour
{
    public GameObject VideoDilog;


    public void RewardedVideoComplete()
    {

    }
    public void OnCancel()
    {
        Time.timeScale = 1;
        VideoDilog.SetActive(false);

    }

    public void ShowRewardedVideo()
    {
        AdsUtility.showRewardedVideo();

    }
}
