// Stand-in for UnityEngine.Object: fake null, Instantiate by Unity's clone rule, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    string _name = "";
    internal bool destroyed;
    internal static readonly List<Object> pending = new List<Object>();

    public virtual string name { get => _name; set => _name = value; }

    static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static implicit operator bool(Object exists) => alive(exists);
    public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || !alive(x) && !alive(y);
    public static bool operator !=(Object x, Object y) => !(x == y);

    // Unity destroys at the end of the frame (Engine.frame).
    public static void Destroy(Object obj) { if (alive(obj)) pending.Add(obj); }

    internal static void flush() {
      while (pending.Count > 0) {
        var l = pending.ToArray();
        pending.Clear();
        foreach (var o in l) kill(o);
      }
      GameObject.all.RemoveAll(g => g.destroyed);
    }

    static void kill(Object o) {
      if (!alive(o)) return;
      if (o is GameObject g) {
        var gs = new List<GameObject>();
        g.tree(gs, true);
        foreach (var x in gs) foreach (var c in x.comps.ToArray()) (c as MonoBehaviour)?.sleep();
        foreach (var x in gs) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour b) b.call("OnDestroy");
        g.transform._parent?.children.Remove(g.transform);
        foreach (var x in gs) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
      } else if (o is Component c) {
        // Destroying a Transform removes it here; Unity refuses, logs an error and keeps the
        // component.
        if (c is MonoBehaviour b) { b.sleep(); b.call("OnDestroy"); }
        c.go.comps.Remove(c);
        c.destroyed = true;
      } else o.destroyed = true;
    }

    // Objects on active scene GameObjects.
    public static T[] FindObjectsOfType<T>() where T : Object {
      var l = new List<T>();
      foreach (var g in GameObject.all) {
        if (!g.live) continue;
        if (g is T t) l.Add(t);
        foreach (var c in g.comps) if (c is T r) l.Add(r);
      }
      return l.ToArray();
    }

    public static T Instantiate<T>(T original) where T : Object {
      var src = original is GameObject g ? g : (original as Component)?.gameObject;
      // A null original ends here in a NullReferenceException from MemberwiseClone, where Unity
      // throws an ArgumentException.
      if (src == null) { var o = (T) original.MemberwiseClone(); o.name += "(Clone)"; return o; }
      var map = new Dictionary<Object, Object>();
      var pairs = new List<(Component, Component)>();
      var root = cloneGO(src, null, map, pairs);
      root.name = src.name + "(Clone)";
      foreach (var (a, b) in pairs) copyFields(a, b, a.GetType(), map);
      GameObject.changed(root, true);
      return (T) map[original];
    }

    static GameObject cloneGO(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
      var c = new GameObject(s.name) { _active = s._active, tag = s.tag, layer = s.layer };
      Transform st = s.transform, ct = c.transform;
      // The root clone has no parent and stands where the original stands in the world.
      ct.localPosition = parent == null ? st.position : st.localPosition;
      ct.localRotation = parent == null ? st.rotation : st.localRotation;
      ct.localScale = st.localScale;
      if (parent != null) { ct._parent = parent; parent.children.Add(ct); }
      map[s] = c;
      map[st] = ct;
      foreach (var comp in s.comps) {
        if (comp == st) continue;
        var n = (Component) Activator.CreateInstance(comp.GetType(), true);
        n.go = c;
        c.comps.Add(n);
        map[comp] = n;
        pairs.Add((comp, n));
      }
      foreach (var ch in st.children) cloneGO(ch.gameObject, ct, map, pairs);
      return c;
    }

    // Unity's serialized fields: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
    static void copyFields(object s, object d, Type t, Dictionary<Object, Object> map) {
      for (; t != null && t != typeof(object); t = t.BaseType)
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && serializable(f.FieldType))
            f.SetValue(d, copy(f.GetValue(s), map));
    }

    static bool serializable(Type t) {
      if (t.IsArray) return t.GetArrayRank() == 1 && element(t.GetElementType());
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return element(t.GetGenericArguments()[0]);
      return element(t);
    }

    static bool element(Type t) =>
      t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
      !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) &&
      t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

    // Deep copy; references into the cloned hierarchy are re-pointed to their clones.
    static object copy(object v, Dictionary<Object, Object> map) {
      switch (v) {
        // A null field of a [Serializable] class type stays null in the clone, whereas Unity's
        // serializer puts a new default instance of that class there.
        case null: return null;
        case Object o: return map.TryGetValue(o, out var m) ? m : o;
        case string _: return v;
        case Array a: {
          var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
          for (var i = 0; i < a.Length; i++) r.SetValue(copy(a.GetValue(i), map), i);
          return r;
        }
        case IList l: {
          var r = (IList) Activator.CreateInstance(v.GetType());
          foreach (var x in l) r.Add(copy(x, map));
          return r;
        }
      }
      var t = v.GetType();
      if (t.IsPrimitive || t.IsEnum) return v;
      var n = Activator.CreateInstance(t, true);
      copyFields(v, n, t, map);
      return n;
    }
  }
}
