using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message popup with one button. The action "RewardedVideo" asks for a video worth 100 cash before
/// the popup closes; any other action only closes it.
/// </summary>
public class PopUp : MonoBehaviour
{
    public Text titleText;
    public Text messageText;
    public Text buttonText;
    protected string action;

    public void setPopUp(string title, string message, string button, string action)
    {
        titleText.text = title;
        messageText.text = message;
        buttonText.text = button;
        this.action = action;
    }

    public void ButtonPressed()
    {
        if (action == "RewardedVideo" && IntegrationManager.Instance)
        {
            IntegrationManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
            IntegrationManager.Instance.ShowRewardedVideo(RewardType.FreeCash, 100);
        }
        Destroy(gameObject);
    }

    void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        IntegrationManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
        if (_rewardType == RewardType.FreeCash && _result == RewardVideoResults.Finish)
        {
            GameController.Instance.UpdateCash(_valueOfReward);
        }
    }
}
