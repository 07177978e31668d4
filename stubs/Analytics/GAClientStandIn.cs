// Stands in for the Google Analytics service: logs each hit it would send and keeps it in `received`.
using System.Collections.Generic;
using UnityEngine;

namespace com.beltelor.GoogleAnalytics {
  public class GAClientStandIn : IGAClient {
    public readonly List<object> received = new List<object>();

    public void @event(GAEvent data) {
      received.Add(data);
      Debug.Log($"GA event: {data}");
    }

    public void timing(GATiming data) {
      received.Add(data);
      Debug.Log($"GA timing: {data}");
    }
  }
}
