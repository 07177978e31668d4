using com.beltelor.CalroRa.Reactive;
using com.beltelor.LORVARELGame.Purchases;
using UnityEngine;

namespace Assets.Code {
  /// <summary>
  /// The car prefab: its purchase data and whether it is unlocked from the start.
  /// </summary>
  public class BaseCar : MonoBehaviour {
    public IAP iapData;
    public bool unlockedAtStart;

    /// <summary>
    /// Merges the streams: every element of every input is emitted.
    /// </summary>
    public static IObservable<A> joinObs<A>(IObservable<A>[] obs) {
      var joined = new Subject<A>();
      foreach (var o in obs) o.subscribe(joined.push);
      return joined;
    }
  }
}
