// Stand-in for UnityEngine.Transform: the hierarchy and local/world TRS through the parent chain.
using System.Collections.Generic;

namespace UnityEngine {
  public enum Space { World = 0, Self = 1 }

  public class Transform : Component {
    internal Transform _parent;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Transform parent => _parent;

    public Vector3 position {
      get => _parent == null ? localPosition : _parent.toWorld(localPosition);
      set => localPosition = _parent == null ? value : _parent.toLocal(value);
    }

    public Quaternion rotation {
      get => _parent == null ? localRotation : _parent.rotation * localRotation;
      set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    Vector3 toWorld(Vector3 p) {
      var v = localRotation * Vector3.Scale(localScale, p) + localPosition;
      return _parent == null ? v : _parent.toWorld(v);
    }

    Vector3 toLocal(Vector3 p) {
      if (_parent != null) p = _parent.toLocal(p);
      var v = Quaternion.Inverse(localRotation) * (p - localPosition);
      return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
    }

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
      if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
      else rotation = Quaternion.Euler(eulers) * rotation;
    }

    // Appends as the last child; OnEnable/OnDisable run when the object's liveness changes.
    public void SetParent(Transform parent, bool worldPositionStays) {
      // Unity also sends OnTransformParentChanged on a parent change; this stub sends no message.
      var was = go.live;
      Vector3 p = position;
      Quaternion r = rotation;
      _parent?.children.Remove(this);
      _parent = parent;
      parent?.children.Add(this);
      if (worldPositionStays) { position = p; rotation = r; }
      if (was != go.live) GameObject.changed(go, !was);
    }
  }

  /// <summary>
  /// Unity's RectTransform adds anchors, pivot and size; this one adds nothing to Transform.
  /// </summary>
  public sealed class RectTransform : Transform { }
}
