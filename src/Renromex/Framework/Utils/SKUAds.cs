/*
 * Serializable ad settings: when interstitials start and how often they repeat, the no-ads price,
 * rewarded gem and gold payouts, minutes cut per video, and hourly and daily rewarded-video caps.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Renromex.Framework.Utils {
    [System.Serializable]
    public class SKUAds {
        public ObscuredInt startInterstitialAfterMission = 12;

        public ObscuredFloat noAdsPrice = 2.99f;

        public ObscuredInt rewardedGemsAmount = 5;
        public ObscuredInt rewardedGoldAmount = 200;

        public ObscuredInt reduceMinsPerVideo = 15;

        public ObscuredInt showInterstitialEvery = 4;
        public ObscuredInt rewardedLimitPerDay = 50;
        public ObscuredInt rewardedLimitPerHour = 10;
    }
}
