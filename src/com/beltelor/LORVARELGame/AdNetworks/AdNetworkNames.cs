/*
 * Maps each ad network to a lowercase config key and builds carousel emitters for each ad type
 * from config. AdNetworkEmitter.apply(Type, IConfig) reads "start-index" and a "networks" list. It
 * resolves each entry's "name" back to an AdNetwork through the same map, pairs it with its
 * "count", and hands the pairs to the CarouselEmitter base. The start index decides where
 * iteration begins: a non-negative value fixes it, and a negative one uses the base's random-skip
 * enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.beltelor.CalroRa.Collection;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;

namespace com.beltelor.LORVARELGame.AdNetworks {
  public static class AdNetworkNames {
    /// <summary>
    /// Reads the forward side of the map. The config loader reads the reverse side, so these keys
    /// must match the "name" values used in config.
    /// </summary>
    public static string name(this AdNetwork network) { return map[network]; }

    /// <summary>
    /// Every network and every key appears once in this table, which a two-way lookup needs.
    /// Supersonic and SuperAwesome each have a separate video entry with its own key.
    /// </summary>
    public static readonly BiMap<AdNetwork, string> map =
      new BiMap<AdNetwork, string>() {
        { AdNetwork.AdBuddiz, "adbuddiz" },
        { AdNetwork.AdColony, "adcolony" },
        { AdNetwork.AdMob, "admob" },
        { AdNetwork.Appodeal, "appodeal" },
        { AdNetwork.UnityAds, "unityads" },
        { AdNetwork.AppLovin, "applovin" },
        { AdNetwork.Chartboost, "chartboost" },
        { AdNetwork.iAd, "iad" },
        { AdNetwork.InMobi, "inmobi" },
        { AdNetwork.Inneractive, "inneractive" },
        { AdNetwork.RevMob, "revmob" },
        { AdNetwork.Vungle, "vungle" },
        { AdNetwork.MoPub, "mopub" },
        { AdNetwork.StartApp, "startapp" },
        { AdNetwork.Supersonic, "supersonic" },
        { AdNetwork.Smaato, "smaato" },
        { AdNetwork.OGury, "ogury" },
        { AdNetwork.SuperAwesome, "superawesome" },
        { AdNetwork.SuperAwesomeVideo, "superawesome-video" },
        { AdNetwork.SupersonicVideo, "supersonic-video" },
        { AdNetwork.InLocoMedia, "inlocomedia" },
        { AdNetwork.Kidoz, "kidoz" },
        { AdNetwork.AgeQuestion, "age-question" },
        { AdNetwork.TestNetwork, "test-network" },
        { AdNetwork.Wildtangent, "wildtangent" },
      };
  }

  public class AdNetworkEmitter : CarouselEmitter<AdNetwork> {
    public readonly StartIndex startIndex;
    public readonly Type type;

    public static AdNetworkEmitter apply(Type type, IConfig config) {
      var startIndex = config.getInt("start-index");
      // Each sub-config becomes a (network, count) pair. The name is resolved through the string
      // side of map.
      var networks = config
        .getSubConfigList("networks")
        .Select(c => F.t(AdNetworkNames.map[c.getString("name")], c.getInt("count")));
      return apply(type, startIndex, networks);
    }

    public static AdNetworkEmitter apply(
      Type type, int startIndex, IEnumerable<Tpl<AdNetwork, int>> networks
    ) {
      // For example, startIndex 2 gives StaticStartIndex(2), and -1 gives RandomStartIndex.
      var ev = new AdNetworkEmitter(
        type,
        startIndex >= 0 ? (StartIndex) new StaticStartIndex(startIndex) : new RandomStartIndex(),
        networks
      );
      // The isDebug check keeps the ToString interpolation from running when debug logging is off.
      if (Log.isDebug) Log.rdebug($"AdNetworkEmitter for {type} : {ev}");
      return ev;
    }

    /// <summary>
    /// Starts the base enumerator at the index fixed at construction.
    /// </summary>
    public class StaticStartIndex : StartIndex {
      public readonly int index;
      public StaticStartIndex(int index) { this.index = index; }
      public IEnumerator<AdNetwork> GetEnumerator(CarouselEmitter<AdNetwork> ce) {
        return ce.GetEnumerator(index);
      }

      public override string ToString() { return $"StaticStartIndex({index})"; }
    }

    /// <summary>
    /// Delegates to the base's random-skip enumerator, so an enumeration may begin at a different
    /// point each time.
    /// </summary>
    public class RandomStartIndex : StartIndex {
      public IEnumerator<AdNetwork> GetEnumerator(CarouselEmitter<AdNetwork> ce) {
        return ce.GetRandomSkipEnumerator();
      }
    }

    /// <summary>
    /// Strategy that picks where enumeration over the emitter starts.
    /// </summary>
    public interface StartIndex {
      IEnumerator<AdNetwork> GetEnumerator(CarouselEmitter<AdNetwork> ce);
    }

    public AdNetworkEmitter(
      Type type, StartIndex startIndex, IEnumerable<Tpl<AdNetwork, int>> counts
    ) : base(counts) {
      this.startIndex = startIndex;
      this.type = type;
    }

    public override string ToString() {
      return $"AdNetworkEmmiter[{type}, {startIndex}, counts: {itemsWithCounts.asString(true, false)}]";
    }

    /// <summary>
    /// Scans itemsWithCounts linearly and compares only the network. A listed network is therefore
    /// enabled whatever its count, zero included.
    /// </summary>
    public bool networkEnabled(AdNetwork network) {
      foreach (var nwc in itemsWithCounts) if (nwc._1 == network) return true;
      return false;
    }

    public enum Type : byte { Banner, Interstitial, Incentivized }
  }
}
