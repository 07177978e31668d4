/*
 * Analytics event for a background config fetch, reported to both Google Analytics and Firebase.
 * The result is either a fetch failure or Data holding the fetched config and the time the fetch
 * took. A failure reports only "failed", while a success reports the host of the config's report
 * URL and the fetch time.
 */
using System.Collections.Generic;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Configuration;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;

namespace com.beltelor.LORVARELGame.Analytics {
  public class AE_Loader_ConfigFetchInBackground : IConvertableToGAEvent, IConvertableToGATimings, IFirebaseEvent {
    public readonly string configName;
    public readonly Either<LORVARELConfigFetcher.Failure, Data> result;

    public string eventName => "loader_config_fetch_in_background";

    public AE_Loader_ConfigFetchInBackground(
      string configName, 
      Either<LORVARELConfigFetcher.Failure, Data> result
    ) {
      this.configName = configName;
      this.result = result;
    }

    string fetchedFrom {
      get {
        return result.fold(_ => "failed", a => a.config.urls.reportUrl.Host);
      }
    }

    /// <summary>
    /// Explicit implementations are needed here because both GA interfaces declare toGA with
    /// different return types.
    /// </summary>
    GAEvent IConvertableToGAEvent.toGA() => new GAEvent(eventName, configName, fetchedFrom);

    /// <summary>
    /// Yields one timing on success and none on failure.
    /// </summary>
    IEnumerable<GATiming> IConvertableToGATimings.toGA() =>
      result.rightValue.map(a => new GATiming(eventName, configName, a.time.millis)).asEnum();

    /// <summary>
    /// The time param is added only on success. fetched_from is trimmed from the left, while
    /// config_name is not trimmed.
    /// </summary>
    public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
      FirebaseEvent.createEmptyParams()
      .addAnd(
        "config_name", configName
          .firebaseParam(FirebaseEvent.Trim.None)
      )
      .addAnd(
        "fetched_from", fetchedFrom
          .firebaseParam(FirebaseEvent.Trim.Left)
      )
      .addOptAnd(
        "time", result.rightValue.map(_ => _.time).map(
          a => FirebaseEvent.param(a.millis)
        )
      );

    public struct Data {
      public readonly ConfigJsonWithSource config;
      public readonly Duration time;

      public Data(ConfigJsonWithSource config, Duration time) {
        this.config = config;
        this.time = time;
      }
    }
  }
}
