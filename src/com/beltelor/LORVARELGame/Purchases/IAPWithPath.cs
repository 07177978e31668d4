/*
 * Pairs an IAP with a path string as one read-only value; the struct only stores both fields.
 */
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace com.beltelor.LORVARELGame.Purchases {
  public struct IAPWithPath {
    public readonly string path;
    public readonly IAP iap;

    public IAPWithPath(string path, IAP iap) {
      this.path = path;
      this.iap = iap;
    }
  }
}
