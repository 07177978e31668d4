// Stand-in for UnityEngine.EventSystems and UnityEngine.UI: components as data holders, VertexHelper for mesh effects.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {
  public struct UIVertex { }
}

namespace UnityEngine.EventSystems {
  public abstract class UIBehaviour : MonoBehaviour {
    protected virtual void OnEnable() { }
    public virtual bool IsActive() => isActiveAndEnabled;
  }

  public class EventSystem : UIBehaviour { }

  public class PointerEventData {
    public PointerEventData(EventSystem eventSystem) { }
  }

  public interface IEventSystemHandler { }
  public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
  public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
  public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI {
  public abstract class Graphic : UIBehaviour { }
  public abstract class MaskableGraphic : Graphic { }

  public class Text : MaskableGraphic {
    [SerializeField] string m_Text = "";
    public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
  }

  public class Image : MaskableGraphic { }
  public class Selectable : UIBehaviour { }
  public class Button : Selectable { }

  public abstract class BaseMeshEffect : UIBehaviour {
    public abstract void ModifyMesh(VertexHelper vh);
  }

  // The mesh as a triangle stream, three vertices per triangle.
  public class VertexHelper {
    readonly List<UIVertex> verts = new List<UIVertex>();

    // Clears the stream, then fills it with the mesh's vertices.
    public void GetUIVertexStream(List<UIVertex> stream) {
      stream.Clear();
      stream.AddRange(verts);
    }

    public void Clear() => verts.Clear();

    // Appends the triangles to the mesh's.
    public void AddUIVertexTriangleStream(List<UIVertex> verts) => this.verts.AddRange(verts);
  }
}
