/*
 * Wraps two Google ad clients, one for rewarded ads and one for non-rewarded ads. Enabling the
 * component publishes it as Instance, initializes both clients and requests a first rewarded ad.
 * The public methods show an ad only when its ready flag is set, then request the next one. A
 * finished rewarded ad is routed by an index to the game system that grants that reward. In no-ads
 * mode, read from AdsMode, rewards 0 and 1 are granted with no ad and non-rewarded ads are
 * skipped.
 */
using UnityEngine;
using SA.CrossPlatform;
using SA.CrossPlatform.Advertisement;


public class AdmobService : MonoBehaviour
{
	public static AdmobService Instance;

	UM_iAdsClient client_unity = UM_AdvertisementService.GetClient(UM_AdPlatform.Google);
	UM_iAdsClient client_unity_nonreward = UM_AdvertisementService.GetClient(UM_AdPlatform.Google);

	/// <summary>
	/// These flags decide whether Show is called; a successful load callback sets them to true.
	/// </summary>
	bool ready_unity = false;
	bool ready_nonreward = false;
	
	void OnEnable()
	{
		Instance = this;
		Init();

		UnityLoad();
	}
	void Init()
    {
		client_unity.Initialize((result) => 
		{
			if (result.IsSucceeded) Debug.Log("Advertesment platfrom is ready to be used.");
			else Debug.Log("Failed to init " + result.Error.FullMessage);
		});

		client_unity_nonreward.Initialize((result) =>
		{
			if (result.IsSucceeded) Debug.Log("Advertesment platfrom is ready to be used.");
			else Debug.Log("Failed to init " + result.Error.FullMessage);
		});
	}
	void UnityLoad()
    {
		// ready_unity becomes true only in the success branch; a failed load logs the message and
		// leaves the flag as it was.
		client_unity.RewardedAds.Load((unityResult) =>
		{
			if (unityResult.IsSucceeded)
			{
				ready_unity = true;
				Debug.Log("RewardedAds loaded");
			}
			else
			{
				var messageText = string.Format("Failed to load RewardedAds: {0}", unityResult.Error.Message);
				Debug.Log(messageText);
			}
		});
		// IsReady is read right after Load is requested, so it may still hold the state from
		// before this load; the load's callback sets the flag once the ad is in.
		ready_unity = client_unity.RewardedAds.IsReady;
	}
	
	void UnityNonLoad()
	{
		client_unity_nonreward.NonRewardedAds.Load((result) =>
		{
			if (result.IsSucceeded)
			{
				ready_nonreward = true;
				Debug.Log("NonRewardedAds loaded");
			}
			else
			{
				var messageText = string.Format("Failed to load NonRewardedAds: {0}", result.Error.Message);
				Debug.Log(messageText);
			}
		});
		ready_nonreward = client_unity_nonreward.NonRewardedAds.IsReady;
	}

	public void GetBtnRewardVideoUnity(int index)
    {
		// Only indexes 0 and 1 bypass the ad in no-ads mode; indexes 2 to 5 fall through and still
		// need a loaded ad.
		if (AdsMode.Instance.isNoadsMode)
        {
            if (index == 0) { RewardDoubleMode(); return; }
            if (index == 1) { RewardAutoMode(); return; }
		}
		if (ready_unity)
		{
			client_unity.RewardedAds.Show((adsResult) =>
			{
				// Any result other than Finished grants nothing and shows the failure UI instead.
				if (adsResult == UM_RewardedAdsResult.Finished)
				{		
					if (index == 0) RewardDoubleMode(); //ad double mode
					if (index == 1) RewardAutoMode(); //ad auto mode
					if (index == 2) SkillCoinDrop.Instance.GetRewardButton(); //ad skill coin drop
					if (index == 3) EnemyManager.Instance.GetBtnAdsReward();
					if (index == 4) BossManager.Instance.GetBtnRewardDoubleAd();
					if (index == 5) SkillLeadership.Instance.GetBtuttonLvUPByRewardVideo();
				}
                else
                {
					InGameUIManager.Instance.AdsLoadFail();
				}
				Debug.Log("Ads finished with result: " + adsResult);
			});
        }
        else
        {
			InGameUIManager.Instance.AdsLoadFail();
		}
		// This runs whether or not an ad was shown, so every button press requests a new rewarded
		// load.
		UnityLoad();
	}
	public void GetNonReward()
    {
        if (AdsMode.Instance.isNoadsMode)
        {
			return;
        }
		// ready_nonreward starts false and only UnityNonLoad sets it, so the first call shows
		// nothing and only starts the first load.
		if (ready_nonreward)
		{
			client_unity_nonreward.NonRewardedAds.Show(() => 
			{ 
				Debug.Log("Non Rewarded Ads closed"); 
			});
		}
		UnityNonLoad();
	}
	void RewardDoubleMode()
    {
		// The analytics event is sent only when the Firebase service exists; the reward is granted
		// either way.
		if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("Watch_RV_DoubleMode");
		AdsMode.Instance.GetBtnDoubleMode();
	}
	void RewardAutoMode()
    {
		if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("Watch_RV_AutoMode");
		AdsMode.Instance.GetBtnAutoMode();
	}
}
