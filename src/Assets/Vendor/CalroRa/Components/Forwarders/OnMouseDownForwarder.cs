/*
 * Turns Unity's OnMouseDown message on this object into a unit pushed to subscribers of
 * onMouseDown.
 */
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace Assets.Vendor.CalroRa.Components.Forwarders {
  public class OnMouseDownForwarder : MonoBehaviour {
    private readonly Subject<Unit> _onMouseDown = new Subject<Unit>();
    public IObservable<Unit> onMouseDown { get { return _onMouseDown; } }

    void OnMouseDown() {
      _onMouseDown.push(F.unit);
    }
  }
}
