using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace Assets.Code.Utils {
  /// <summary>
  /// Emits every collision on entering and on each physics step that the contact stays.
  /// </summary>
  public class Collision2DObs : MonoBehaviour {
    readonly Subject<Collision2D> _collisionEnterStay = new Subject<Collision2D>();
    public IObservable<Collision2D> collisionEnterStay => _collisionEnterStay;

    void OnCollisionEnter2D(Collision2D col) { _collisionEnterStay.push(col); }
    void OnCollisionStay2D(Collision2D col) { _collisionEnterStay.push(col); }
  }
}
