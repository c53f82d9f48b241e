// Stand-in for the cross-platform ads service (SA.CrossPlatform.Advertisement), written for this project;
// not the plug-in's code. No ad network here: Initialize succeeds, Load succeeds in the next frame (as a
// network load finishes later), a rewarded ad "plays" to the end, a non-rewarded one closes; each prints a line.
using System;

namespace SA.CrossPlatform.Advertisement
{
    public enum UM_AdPlatform { Google }
    public enum UM_RewardedAdsResult { Finished, Skipped, Failed }

    public interface UM_iAdsClient
    {
        void Initialize(Action<SA_Result> callback);
        UM_RewardedAds RewardedAds { get; }
        UM_NonRewardedAds NonRewardedAds { get; }
    }

    public static class UM_AdvertisementService
    {
        public static UM_iAdsClient GetClient(UM_AdPlatform platform) { return new AdsClient(); }

        class AdsClient : UM_iAdsClient
        {
            public void Initialize(Action<SA_Result> callback) { callback(new SA_Result()); }
            public UM_RewardedAds RewardedAds { get; } = new UM_RewardedAds();
            public UM_NonRewardedAds NonRewardedAds { get; } = new UM_NonRewardedAds();
        }
    }

    public class UM_RewardedAds
    {
        /// <summary>True after a load, until the ad is shown.</summary>
        public bool IsReady { get; private set; }
        public void Load(Action<SA_Result> callback) { UnityEngine.World.Later(() => { IsReady = true; callback(new SA_Result()); }); }
        public void Show(Action<UM_RewardedAdsResult> callback)
        {
            IsReady = false;
            Console.WriteLine("[ads] rewarded video watched to the end");
            callback(UM_RewardedAdsResult.Finished);
        }
    }

    public class UM_NonRewardedAds
    {
        public bool IsReady { get; private set; }
        public void Load(Action<SA_Result> callback) { UnityEngine.World.Later(() => { IsReady = true; callback(new SA_Result()); }); }
        public void Show(Action closed)
        {
            IsReady = false;
            Console.WriteLine("[ads] interstitial shown");
            closed();
        }
    }
}
