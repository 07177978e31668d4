/*
 * Sends a game analytics event to Google Analytics and Firebase Analytics, each gated by its own
 * whitelist from settings unless the caller skips whitelisting. reportInternal checks each target
 * separately, forwards the event only if it implements that target's interface, and returns a
 * Report saying which targets took it. Firebase events are built and validated first; a failed
 * build is logged as a warning and not sent.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Data;
using com.beltelor.LORVARELGame.Filesystem;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Data.Analytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Filesystem;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;
using com.beltelor.CalroRa.Network;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.CalroRa.Utilities;
using UnityEngine;

namespace com.beltelor.LORVARELGame.Analytics {
  public class LORVARELAnalyticsReal : LORVARELAnalytics {
    private readonly IGAClient gaClient;
    private readonly IFirebaseAnalytics firebaseClient;
    private readonly LORVARELAnalyticsSettings settings;

    public LORVARELAnalyticsReal(IGAClient gaClient, IFirebaseAnalytics firebaseClient, LORVARELAnalyticsSettings settings) {
      this.gaClient = gaClient;
      this.settings = settings;
      this.firebaseClient = firebaseClient;
    }

    public void report(IAnalyticsEvent data, bool skipWhitelist) => reportInternal(data, skipWhitelist);

    public struct Report {
      public readonly bool gaSubmitted, firebaseSubmitted;

      public Report(bool gaSubmitted, bool firebaseSubmitted) {
        this.gaSubmitted = gaSubmitted;
        this.firebaseSubmitted = firebaseSubmitted;
      }
    }

    public Report reportInternal(IAnalyticsEvent data, bool skipWhitelist) {
      var gaSubmitted = false;
      var firebaseSubmitted = false;
      // The match is by exact event name, and the GA and Firebase lists are checked independently,
      // so an event can reach one target but not the other.
      if (skipWhitelist || isWhitelisted("ga", settings.gaWhitelist.value, data.eventName)) {
        foreach (var gaEvent in F.opt(data as IConvertableToGA)) {
          // Set before submit, so the flag means the event was handed to the GA client, not that
          // the client accepted it.
          gaSubmitted = true;
          this.gaEvent(gaEvent);
        }
      }
      if (skipWhitelist || isWhitelisted("firebase", settings.firebaseWhitelist.value, data.eventName)) {
        foreach (var firebaseEvent in F.opt(data as IFirebaseEvent)) {
          // Unlike GA, the flag takes firebaseEvent's result, which is false when the event failed
          // to build.
          firebaseSubmitted = this.firebaseEvent(firebaseEvent);
        } 
      }
      return new Report(gaSubmitted, firebaseSubmitted);
    }

    private static bool isWhitelisted(
      string type, ICollection<string> whitelist, string eventName
    ) {
      if (whitelist.Contains(eventName)) return true;
      if (Log.isDebug) {
        Log.rdebug($"Ignoring analytics event '{eventName}' because it is not {type} whitelisted.");
      }
      return false;
    }

    internal void gaEvent(IConvertableToGA data) => data.submit(gaClient);
    
    /// <summary>
    /// On a successful build the event is logged to the client and true is returned; otherwise the
    /// build errors are joined one per line into a warning and false is returned.
    /// </summary>
    internal bool firebaseEvent(IFirebaseEvent data) {
      var eventE = FirebaseEvent.a(data.eventName, data.firebaseParams());
      if (Log.isDebug) Log.rdebug($"Firebase event: {eventE}");
      
      // rightValue is empty for a failed build, so this loop runs at most once and returns from
      // inside it.
      foreach (var firebaseEvent in eventE.rightValue) {
        firebaseClient.logEvent(firebaseEvent);
        return true;
      }

      // Reached only after a failed build, so leftOrThrow has a value here.
      var msg = eventE.leftOrThrow.mkString("\n", null);
      if (Log.isWarn) Log.warn($"{nameof(LORVARELAnalytics)} firebase:\n{msg}");
      return false;
    }
  }
}
