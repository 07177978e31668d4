using com.beltelor.CalroRa.Components;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace com.beltelor.CalroRa.Extensions {
  public static class GameObjectExts {
    public static A EnsureComponent<A>(this GameObject go) where A : Component {
      var c = go.GetComponent<A>();
      return c != null ? c : go.AddComponent<A>();
    }

    // One Unit per UI click on the object.
    public static IObservable<Unit> uiClick(this GameObject go) => go.EnsureComponent<UIClickForwarder>().onClick;
    public static IObservable<Unit> uiClick(this Component c) => c.gameObject.uiClick();

    // Subscribes, and unsubscribes when the owner's game object is destroyed.
    public static ISubscription subscribeWhileAlive<A>(this IObservable<A> o, Component owner, Act<A> onEvent) {
      var sub = o.subscribe(onEvent);
      owner.gameObject.EnsureComponent<OnDestroyForwarder>().onDestroy += sub.unsubscribe;
      return sub;
    }
  }
}
