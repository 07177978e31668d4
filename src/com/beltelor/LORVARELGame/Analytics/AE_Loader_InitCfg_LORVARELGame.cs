/*
 * Analytics event sent when the loader initialises its config, recording whether a cached config
 * was available. GA gets "has-cached" or "not-cached" with a null second field, and Firebase gets
 * the flag's ToString, "True" or "False".
 */
using System.Collections.Generic;
using com.beltelor.GoogleAnalytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;

namespace com.beltelor.LORVARELGame.Analytics
{
  public class AE_Loader_InitCfg_LORVARELGame : IConvertableToGAEvent, IFirebaseEvent {
    public readonly bool cached;

    public string eventName => "loader_init_cfg_tlpgame";

    public AE_Loader_InitCfg_LORVARELGame(bool cached) {
      this.cached = cached;
    }

    public GAEvent toGA() => new GAEvent(eventName,
        null,
        cached ? "has-cached" : "not-cached"
      );

    public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
      FirebaseEvent.createEmptyParams()
      .addAnd("cached", cached.ToString().firebaseParam(FirebaseEvent.Trim.None));
  }
}
