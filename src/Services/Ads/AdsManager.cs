/*
 * Holds the ad settings in one shared instance that is created on first access: whether ads show,
 * plus three ad unit id strings. The private constructor makes Instance the only way to reach it.
 */
namespace LanvaNix.Services.Ads
{
    public class AdsManager
    {
        private static AdsManager instance;
        public bool ShowAds { get; set; } = true;
        public string BannerUnitId { get; set; } = "YOUR_BANNER_AD_UNIT_ID";
        public string SponsorBannerUnitId { get; set; } = "YOUR_SPONSOR_BANNER_AD_UNIT_ID";
        public string InterstitialUnitId { get; set; } = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        public static AdsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdsManager();
                }
                return instance;
            }
        }
        /// <summary>
        /// Private, so callers cannot build a second copy and must go through Instance.
        /// </summary>
        private AdsManager()
        {
        }
    }
}
