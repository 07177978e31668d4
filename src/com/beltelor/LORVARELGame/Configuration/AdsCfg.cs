/*
 * Holds read-only ad network settings: OGury options with an EULA flag and a maximum ad wait, a
 * Vungle app id, and the ad networks for incentivized ads. Each struct only stores its constructor
 * arguments and formats them in ToString.
 */
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Logger;
using com.beltelor.CalroRa.Reactive;

namespace com.beltelor.LORVARELGame.Configuration {
  public struct OGuryCfg {
    public readonly bool eulaAtInit;
    /// <summary>
    /// Stored as a Duration, so the value carries its own unit whatever the field name says.
    /// </summary>
    public readonly Duration maxWaitForAdSeconds;

    public OGuryCfg(bool eulaAtInit, Duration maxWaitForAdSeconds) {
      this.eulaAtInit = eulaAtInit;
      this.maxWaitForAdSeconds = maxWaitForAdSeconds;
    }

    public override string ToString() {
      return 
        $"OGury[" +
        $"{nameof(eulaAtInit)}: {eulaAtInit}" +
        $"{nameof(maxWaitForAdSeconds)}: {maxWaitForAdSeconds}]";
    }
  }

  public struct VungleCfg {
    public readonly string appId;

    public VungleCfg(string appId) {
      this.appId = appId;
    }

    public override string ToString() {
      return $"Vungle[appId: {appId}]";
    }
  }

  public struct IncentivizedCfg {
    public readonly AdNetworkEmitter adNetworks;

    public IncentivizedCfg(AdNetworkEmitter adNetworks) {
      this.adNetworks = adNetworks;
    }

    public override string ToString() {
      return $"Incentivized[adNetworks: {adNetworks}]";
    }
  }
}
