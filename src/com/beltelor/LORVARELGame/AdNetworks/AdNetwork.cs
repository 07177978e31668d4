/*
 * Lists the ad networks the game can name. Values count up from 0 in declaration order, so
 * AdBuddiz is 0 and AdColony is 1.
 */
namespace com.beltelor.LORVARELGame.AdNetworks {
  public enum AdNetwork {
    AdBuddiz, AdColony, AdMob, Appodeal, UnityAds, AppLovin, Chartboost, iAd, InMobi, Inneractive, RevMob, Vungle, MoPub,
    StartApp, Supersonic, Smaato, OGury, SuperAwesome, SuperAwesomeVideo, SupersonicVideo, InLocoMedia, Kidoz, AgeQuestion,
    TestNetwork, Wildtangent
  }
}
