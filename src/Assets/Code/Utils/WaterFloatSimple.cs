using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace Assets.Code.Utils {
  /// <summary>
  /// A floater of the car. Emits each object it splashes into.
  /// </summary>
  public class WaterFloatSimple : MonoBehaviour {
    readonly Subject<GameObject> _splash = new Subject<GameObject>();
    public IObservable<GameObject> splash => _splash;

    void OnCollisionEnter2D(Collision2D col) { _splash.push(col.gameObject); }
  }
}
