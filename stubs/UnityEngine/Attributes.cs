// Stand-in for UnityEngine attributes, UnityEngine.Serialization, and the using-only UnityEngine.Assertions/Events.
using System;

namespace UnityEngine {
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute {
    public Type m_Type0;
    /// <summary>
    /// Unity also accepts two or three types; this stub accepts one.
    /// </summary>
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
  }
}

namespace UnityEngine.Serialization {
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class FormerlySerializedAsAttribute : Attribute {
    public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
    public string oldName { get; }
  }
}

namespace UnityEngine.Assertions { }
namespace UnityEngine.Events { }
