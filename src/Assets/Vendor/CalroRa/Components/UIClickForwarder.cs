using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.beltelor.CalroRa.Components {
  // Re-emits each pointer click on this UI object.
  public class UIClickForwarder : MonoBehaviour, IPointerClickHandler {
    readonly Subject<Unit> _onClick = new Subject<Unit>();
    public IObservable<Unit> onClick => _onClick;

    public void OnPointerClick(PointerEventData eventData) => _onClick.push(F.unit);
  }

  // Runs the registered actions when its game object is destroyed.
  public class OnDestroyForwarder : MonoBehaviour {
    public event System.Action onDestroy;

    void OnDestroy() => onDestroy?.Invoke();
  }
}
