// Stand-in for UnityEngine GameObject, Component, Behaviour and MonoBehaviour (engine messages found by name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Component : Object {
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => go.GetComponentsInChildren(includeInactive, result);
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
  }

  public class Behaviour : Component {
    /// <summary>
    /// Unity also requires the behaviour's own enabled flag; this stub has none and reads only
    /// activeInHierarchy.
    /// </summary>
    public bool isActiveAndEnabled => go.activeInHierarchy;
  }

  public class MonoBehaviour : Behaviour {
    internal bool awoken, on, started;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    // The most-derived declaration of a message, public or not.
    static MethodInfo find(Type t, string name) {
      if (methods.TryGetValue((t, name), out var m)) return m;
      for (var x = t; m == null && x != typeof(MonoBehaviour); x = x.BaseType)
        m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .FirstOrDefault(mi => mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1);
      return methods[(t, name)] = m;
    }

    // Like Unity, an exception in a message is logged and the caller goes on.
    internal void call(string name, object arg = null) {
      var m = find(GetType(), name);
      if (m == null) return;
      try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
      catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
    }

    internal void wake() {
      if (!awoken) { awoken = true; call("Awake"); }
      if (!on && !destroyed && go.live) { on = true; call("OnEnable"); }
    }

    internal void sleep() { if (on) { on = false; call("OnDisable"); } }
  }

  public sealed class GameObject : Object {
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> comps = new List<Component>();
    internal bool _active = true, prefab;

    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public Transform transform { get; }
    public GameObject gameObject => this;

    public GameObject(string name) {
      this.name = name;
      transform = new Transform { go = this };
      comps.Add(transform);
      all.Add(this);
    }

    public bool activeSelf => _active;
    public bool activeInHierarchy => _active && (transform._parent == null || transform._parent.go.activeInHierarchy);
    internal bool inScene => !prefab && (transform._parent == null || transform._parent.go.inScene);
    internal bool live => !destroyed && activeInHierarchy && inScene;

    public void SetActive(bool value) {
      if (value == _active) return;
      var was = live;
      _active = value;
      if (was != live) changed(this, !was);
    }

    // Awake/OnEnable or OnDisable for the part of the tree whose liveness changed.
    internal static void changed(GameObject root, bool on) {
      var gs = new List<GameObject>();
      root.tree(gs, false);
      foreach (var g in gs)
        foreach (var c in g.comps.ToArray())
          if (c is MonoBehaviour b && !b.destroyed && g.live == on) { if (on) b.wake(); else b.sleep(); }
    }

    internal void tree(List<GameObject> l, bool inactive) {
      l.Add(this);
      foreach (var ch in transform.children) if (inactive || ch.go._active) ch.go.tree(l, inactive);
    }

    /// <summary>
    /// An undefined tag simply gives false here, while Unity reports an error for a tag not in its
    /// tag list.
    /// </summary>
    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component => (T) add(typeof(T));

    Component add(Type t) {
      foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
        if (!comps.Any(r.m_Type0.IsInstanceOfType)) add(r.m_Type0);
      var c = (Component) Activator.CreateInstance(t, true);
      c.go = this;
      comps.Add(c);
      if (live && c is MonoBehaviour b) b.wake();
      return c;
    }

    public T GetComponent<T>() {
      foreach (var c in comps) if (c is T r) return r;
      return default;
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) {
      var l = new List<T>();
      GetComponentsInChildren(includeInactive, l);
      return l.ToArray();
    }
    public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) {
      result.Clear();
      if (includeInactive || activeInHierarchy) collect(includeInactive, result);
    }
    void collect<T>(bool inactive, List<T> result) {
      foreach (var c in comps) if (c is T r) result.Add(r);
      foreach (var ch in transform.children) if (inactive || ch.go._active) ch.go.collect(inactive, result);
    }

    /// <summary>
    /// A component without a matching method is skipped silently, whereas Unity's default options
    /// log an error when no component receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value = null) {
      foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed) b.call(methodName, value);
    }

    public void BroadcastMessage(string methodName, object value = null) {
      SendMessage(methodName, value);
      foreach (var ch in transform.children.ToArray()) ch.go.BroadcastMessage(methodName, value);
    }
  }
}
