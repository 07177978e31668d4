// Stands in for the Firebase Analytics service: logs each event it would send and keeps it in `received`.
using System.Collections.Generic;
using UnityEngine;

namespace com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics {
  public class FirebaseAnalyticsStandIn : IFirebaseAnalytics {
    public readonly List<FirebaseEvent> received = new List<FirebaseEvent>();

    public void logEvent(FirebaseEvent data) {
      received.Add(data);
      Debug.Log($"Firebase event: {data}");
    }
  }
}
