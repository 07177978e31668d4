/*
 * Checks the ad network emitter built from a JSON config: the order in which it emits networks for
 * a given start index, a random start, rejection of an unknown network name, which networks count
 * as enabled, and the name table of the AdNetwork enum. Every config holds the same three entries,
 * admob with count 2, unityads with 1 and vungle with 0, and only the start index and the first
 * name vary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.LORVARELGame.Configuration;
using Xunit;
using static com.beltelor.LORVARELGame.AdNetworks.AdNetwork;

public class AdNetworkTests : GameTest {
  /// <summary>
  /// A parse error is thrown as a FormatException, so a malformed literal fails the test at once.
  /// </summary>
  static IConfig cfg(int start, string first = "admob") => Config.parseJson($$"""
    {"start-index": {{start}}, "networks": [{"name": "{{first}}", "count": 2}, {"name": "unityads", "count": 1}, {"name": "vungle", "count": 0}]}
    """).fold(e => throw new FormatException(e), c => c);

  static AdNetworkEmitter apply(int start) => AdNetworkEmitter.apply(AdNetworkEmitter.Type.Interstitial, cfg(start));

  static IEnumerable<AdNetwork> emit(AdNetworkEmitter e) {
    for (var it = e.startIndex.GetEnumerator(e); it.MoveNext();) yield return it.Current;
  }

  [Fact]
  public void anEmitterFromAConfigEmitsEachNetworkItsCountInCarouselOrderFromTheStart() {
    // Start index 1 begins at the unityads entry and then wraps to admob twice; vungle, with count
    // 0, never appears, and index 0 begins with the two admob turns.
    Assert.Equal(new[] { UnityAds, AdMob, AdMob, UnityAds, AdMob, AdMob, UnityAds }, emit(apply(1)).Take(7));
    Assert.Equal(new[] { AdMob, AdMob, UnityAds }, emit(apply(0)).Take(3));
  }

  [Fact]
  public void randomStartUnknownNameEnabledNetworksAndNames() {
    var e = apply(-1);
    // Index -1 picks the start at random: across sixty emitters the first network is AdMob or
    // UnityAds, both occur, and nothing else does.
    Assert.Equal(new[] { AdMob, UnityAds }, Enumerable.Range(0, 60).Select(_ => emit(e).First()).Distinct().OrderBy(n => n));
    var bad = cfg(0, "nope");
    Assert.False(bad.tryRead(() => AdNetworkEmitter.apply(AdNetworkEmitter.Type.Banner, bad)).isRight);
    // Vungle counts as enabled though its count is 0; AppLovin, absent from the config, does not.
    Assert.Equal(new[] { true, true, true, false }, new[] { AdMob, UnityAds, Vungle, AppLovin }.Select(e.networkEnabled));
    Assert.Equal("superawesome-video", SuperAwesomeVideo.name());
    // Indexing the map by each entry's value must give back every enum value exactly once.
    Assert.Equal(Enum.GetValues<AdNetwork>(), AdNetworkNames.map.Select(kv => AdNetworkNames.map[kv.Value]).OrderBy(n => n));
  }
}
