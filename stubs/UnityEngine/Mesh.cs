// Stand-in for UnityEngine Mesh, MeshFilter and ParticleSystem: plain data holders.
using System.Linq;

namespace UnityEngine {
  public sealed class Mesh : Object {
    Vector3[] _vertices = new Vector3[0];
    int[] _triangles = new int[0];

    /// <summary>
    /// Unity logs an error when the new array is shorter than the triangles require; this stub
    /// takes any array.
    /// </summary>
    public Vector3[] vertices { get => (Vector3[]) _vertices.Clone(); set => _vertices = (Vector3[]) value.Clone(); }
    public int[] triangles {
      get => (int[]) _triangles.Clone();
      set {
        if (value.Any(i => i < 0 || i >= _vertices.Length)) Debug.LogError("Mesh.triangles is out of bounds of vertices");
        else _triangles = (int[]) value.Clone();
      }
    }
    /// <summary>
    /// Unity also lets callers set bounds; here only RecalculateBounds does.
    /// </summary>
    public Bounds bounds { get; private set; }

    public void RecalculateBounds() {
      if (_vertices.Length == 0) { bounds = new Bounds(); return; }
      Vector3 lo = _vertices[0], hi = _vertices[0];
      foreach (var v in _vertices) {
        lo = new Vector3(System.Math.Min(lo.x, v.x), System.Math.Min(lo.y, v.y), System.Math.Min(lo.z, v.z));
        hi = new Vector3(System.Math.Max(hi.x, v.x), System.Math.Max(hi.y, v.y), System.Math.Max(hi.z, v.z));
      }
      bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
    }
  }

  public sealed class MeshFilter : Component {
    public Mesh sharedMesh { get; set; }
  }

  public sealed class ParticleSystem : Component {
    bool emissionEnabled = true;
    MinMaxCurve emissionRate;
    public float startSpeed { get; set; }
    public EmissionModule emission => new EmissionModule(this);

    // A handle: setters on any copy reach the system.
    public struct EmissionModule {
      readonly ParticleSystem ps;
      internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
      public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
      public MinMaxCurve rate { get => ps.emissionRate; set => ps.emissionRate = value; }
    }

    public struct MinMaxCurve {
      public MinMaxCurve(float constant) { this.constant = constant; }
      public float constant { get; set; }
    }
  }
}
