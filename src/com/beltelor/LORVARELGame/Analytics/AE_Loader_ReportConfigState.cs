/*
 * Analytics event reporting how a config load ended and whether a cached copy existed. It is sent
 * to GA as one combined label and to Firebase as three separate params.
 */
using System.Collections.Generic;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Configuration;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;

namespace com.beltelor.LORVARELGame.Analytics {
  public class AE_Loader_ReportConfigState : IConvertableToGAEvent, IFirebaseEvent {
    public readonly string configName;
    public readonly Option<Either<LORVARELConfigFetcher.Failure, ConfigJsonWithSource>> result;
    public readonly bool cached;

    public string eventName => "loader_report_config_state";

    public AE_Loader_ReportConfigState(
      string configName, 
      Option<Either<LORVARELConfigFetcher.Failure, ConfigJsonWithSource>> result,
      bool cached
    ) {
      this.configName = configName;
      this.result = result;
      this.cached = cached;
    }

    string resultStr {
      get {
        // None means no result arrived and is reported as "timeout"; Some(Left) reports "failure"
        // and Some(Right) reports "success".
        return result.fold("timeout", e => e.fold(_ => "failure", _ => "success"));
      }
    }

    /// <summary>
    /// For example, a success with a cache gives "success-has-cached", with the config name in the
    /// last field.
    /// </summary>
    public GAEvent toGA() => new GAEvent(eventName, resultStr + (cached ? "-has-cached" : "-not-cached"), configName);

    public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
      FirebaseEvent.createEmptyParams()
      .addAnd(
        "config_name", configName
          .firebaseParam(FirebaseEvent.Trim.None)
      )
      .addAnd(
        "result", resultStr
          .firebaseParam(FirebaseEvent.Trim.None)
      )
      .addAnd(
        "cached", cached.ToString()
          .firebaseParam(FirebaseEvent.Trim.None)
      )
    ;
  }
}
