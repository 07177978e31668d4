// Stand-in for UnityEngine maths: Vector2, Vector3, Quaternion, Mathf, LayerMask, Bounds, Random.
using System;

namespace UnityEngine {
  [Serializable] public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public float magnitude => (float) Math.Sqrt(x * x + y * y);
    public Vector2 normalized { get { var m = magnitude; return m > 1E-05f ? new Vector2(x / m, y / m) : new Vector2(0, 0); } }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    /// <summary>
    /// Unity also has float * Vector2 and division by a float; this stub has only vector times
    /// float.
    /// </summary>
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => $"({x:F1}, {y:F1})";
  }

  [Serializable] public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
  }

  /// <summary>
  /// This stub has no ToString override, so it prints the type name, while Unity prints the four
  /// components.
  /// </summary>
  [Serializable] public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Degrees; Unity rotates about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) {
      float h = Mathf.Deg2Rad / 2;
      var qx = new Quaternion((float) Math.Sin(x * h), 0, 0, (float) Math.Cos(x * h));
      var qy = new Quaternion(0, (float) Math.Sin(y * h), 0, (float) Math.Cos(y * h));
      var qz = new Quaternion(0, 0, (float) Math.Sin(z * h), (float) Math.Cos(z * h));
      return qy * qx * qz;
    }
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    // Degrees in [0, 360), the inverse of Euler.
    public Vector3 eulerAngles {
      get {
        float sx = Mathf.Clamp(-2 * (y * z - w * x), -1f, 1f), ey, ez = 0;
        if (Math.Abs(sx) < 0.9999f) {
          ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
          ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
        } else ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
        return new Vector3(deg((float) Math.Asin(sx)), deg(ey), deg(ez));
      }
    }
    static float deg(float rad) { var d = rad * Mathf.Rad2Deg % 360; return d < 0 ? d + 360 : d + 0f; }
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
      a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
      return new Vector3(r.x, r.y, r.z);
    }
  }

  public static class Mathf {
    public const float Rad2Deg = 57.29578f;
    public const float Deg2Rad = 0.017453292f;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float Abs(float f) => Math.Abs(f);
    /// <summary>
    /// Unity also has int and params-array overloads of Min and Max; this stub has only the
    /// two-float versions.
    /// </summary>
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Atan2(float y, float x) => (float) Math.Atan2(y, x);
  }

  [Serializable] public struct LayerMask {
    [SerializeField] int m_Mask;
    public static implicit operator int(LayerMask mask) => mask.m_Mask;
    public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
  }

  [Serializable] public struct Bounds {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
  }

  // Only named by the game's using aliases.
  public static class Random { }
}
