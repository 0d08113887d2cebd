// Stand-in for the ads, in-app purchase and analytics integration (not its code). Every request is
// logged. A purchase answers unpaid and a rewarded video answers that it was not watched to the end;
// only a test's own code may change those answers (they are internal to this assembly and its tests).
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public enum RewardType
{
    DoubleReward,
    FreeCash
}

public enum RewardVideoResults
{
    Finish,
    Failed
}

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    public delegate void OnInappItemPurchase(bool result, string productID);
    public delegate void OnRewardedVideo(RewardVideoResults result, RewardType rewardType, int valueOfReward);

    public event OnInappItemPurchase OnItemPurchased;
    public event OnRewardedVideo OnRewardedVideoCallBack;

    internal static bool purchasesPaid;
    internal static bool videosFinished;

    void Awake()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Log(string request)
    {
        Debug.Log("IntegrationManager: " + request);
    }

    public void SetEvent(string eventName) { Log("event " + eventName); }
    public void ShowBanner() { Log("ShowBanner"); }
    public void HideBanner() { Log("HideBanner"); }
    public void OnExitScreen() { Log("OnExitScreen"); }
    public void OnLoadingScreen() { Log("OnLoadingScreen"); }
    public void OnSettingScreen() { Log("OnSettingScreen"); }
    public void OnGamePause() { Log("OnGamePause"); }
    public void OnGameCompleted() { Log("OnGameCompleted"); }
    public void OnGameFailed() { Log("OnGameFailed"); }
    public void ShowRemoveAdsPopUp() { Log("ShowRemoveAdsPopUp"); }
    public void ShowRateUsPopUp() { Log("ShowRateUsPopUp"); }

    public void Purchase_NonConsumable(string productID)
    {
        Log("Purchase_NonConsumable " + productID + (purchasesPaid ? ": paid" : ": not paid"));
        if (OnItemPurchased != null)
            OnItemPurchased(purchasesPaid, productID);
    }

    public void ShowRewardedVideo(RewardType rewardType, int valueOfReward)
    {
        Log("ShowRewardedVideo " + rewardType + " " + valueOfReward + (videosFinished ? ": finished" : ": not finished"));
        if (OnRewardedVideoCallBack != null)
            OnRewardedVideoCallBack(videosFinished ? RewardVideoResults.Finish : RewardVideoResults.Failed, rewardType, valueOfReward);
    }
}
