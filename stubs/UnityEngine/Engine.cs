// Host API of the engine stand-in: the host drives frames, physics steps, clicks and prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandIn {
  public static class Engine {
    static List<MonoBehaviour> behaviours() {
      var l = new List<MonoBehaviour>();
      foreach (var g in GameObject.all.ToArray()) foreach (var c in g.comps) if (c is MonoBehaviour b) l.Add(b);
      return l;
    }

    static bool running(MonoBehaviour b) => b.on && !b.destroyed;

    static List<MonoBehaviour> startPending() {
      var bs = behaviours();
      foreach (var b in bs) if (running(b) && !b.started) { b.started = true; b.call("Start"); }
      return bs;
    }

    // One frame: pending Start, then Update, then the deferred Destroys.
    public static void frame(float deltaTime) {
      Time.deltaTime = deltaTime;
      Time.time += deltaTime;
      foreach (var b in startPending()) if (running(b) && b.started) b.call("Update");
      UnityEngine.Object.flush();
    }

    // One physics step: pending Start, then FixedUpdate (Time.deltaTime reads dt inside it, as in Unity).
    public static void fixedStep(float dt = 0.02f) {
      var frameDelta = Time.deltaTime;
      Time.fixedDeltaTime = Time.deltaTime = dt;
      foreach (var b in startPending()) if (running(b) && b.started) b.call("FixedUpdate");
      Time.deltaTime = frameDelta;
    }

    // Pointer down, up and click on go, bubbling to the nearest ancestor with a handler, as the EventSystem does.
    public static void click(GameObject go) {
      if (!go.live) return;
      var e = new PointerEventData(null);
      send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
      send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
      send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
    }

    static void send<T>(GameObject go, System.Action<T> f) {
      for (var t = go.transform; t != null; t = t.parent) {
        var hs = t.gameObject.comps.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
        foreach (var h in hs) {
          try { f(h); } catch (System.Exception ex) { Debug.LogException(ex); }
        }
        if (hs.Count > 0) return;
      }
    }

    // An asset outside the scene: no messages for it or its children; Instantiate of it makes scene objects.
    // Call it before adding components, or they get Awake/OnEnable as scene objects.
    public static void makePrefab(GameObject go) => go.prefab = true;
  }
}
