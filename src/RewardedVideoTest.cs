using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoTest : MonoBehaviour
{
    public GameObject noVideoEffect;
    /// <summary>
    /// Subscribes once just before showing; the handler removes itself after any raised result.
    /// </summary>
    public void watchVideoOnClick()
    {
        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.HasRewardedVideo())
            {
                AdsManager.Instance.OnRewardedVideoCallBack -= AdsManager_Instance_OnRewardedVideoCallBack;
                AdsManager.Instance.OnRewardedVideoCallBack += AdsManager_Instance_OnRewardedVideoCallBack;
                AdsManager.Instance.ShowRewardedVideo(RewardType.Cash, 200);
                
            }
            else
            {
                // With no video ready, shows the notice for three seconds.
                noVideoEffect.SetActive(true);
                Invoke("HideNoVideoEffect", 3f);
            }

        }
    }

    private void AdsManager_Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        if (_result == RewardVideoResults.Completed && _rewardType == RewardType.Cash)
        {

            Debug.Log("Reward complete");
        }
        // Skips and failures raise nothing; the next click removes the handler they leave.
        AdsManager.Instance.OnRewardedVideoCallBack -= AdsManager_Instance_OnRewardedVideoCallBack;
    }

    void HideNoVideoEffect()
    {
        noVideoEffect.SetActive(false);
    }
}
