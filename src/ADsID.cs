/*
 * Gives each ad placement, banner command, quit and purchase the id string sent to the SDK. The
 * tests send the same strings, such as "113" for the loading ad and "150" for the banner.
 */
namespace CarLockDino
{
    /// <summary>
    /// 发送给SDK的广告和支付id
    /// </summary>
    public static class ADsID
    {
        public const string initAndroid = "101";
        public const string QuitGame = "102";
        public const string Pause = "105";
        public const string InsertAD_01 = "106";
        public const string Map = "108";
        public const string Loading = "113";
        public const string Win = "114";
        public const string Level = "118";
        public const string Faily = "131";
        public const string OpenBannerTop = "150";
        public const string InformationBoard = "151";
        public const string CloseBanner = "152";
        public const string GemFree = "50";
        public const string Endless = "54";
        /// <summary>
        /// In the tests, BuyRemoveAds, BuyAllDion, BuyAllLevel and BuySuoyou send 7, 8, 9 and 10 in
        /// that order, whatever these names say.
        /// </summary>
        public const string Gem_300 = "7";
        public const string Gem_500 = "8";
        public const string Gem_1000 = "9";
        public const string Gem_3000 = "10";
    }
}
