// Stand-in for UnityEngine 2D physics types: data holders only (the host delivers collisions with SendMessage).
namespace UnityEngine {
  public sealed class Rigidbody2D : Component { }

  public class Joint2D : Behaviour {
    public Rigidbody2D connectedBody;
  }

  public class AnchoredJoint2D : Joint2D {
    public Vector2 connectedAnchor;
    public bool autoConfigureConnectedAnchor = true;
  }

  public sealed class DistanceJoint2D : AnchoredJoint2D {
    public bool autoConfigureDistance = true;
    public float distance = 1f;
    public bool maxDistanceOnly;
  }

  public sealed class HingeJoint2D : AnchoredJoint2D {
    // Degrees per second; set by the host since there is no physics.
    public float jointSpeed { get; set; }
  }

  public struct ContactPoint2D {
    public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
    public Vector2 point { get; }
    public Vector2 normal { get; }
  }

  public class Collision2D {
    public Collision2D(GameObject other, params ContactPoint2D[] contacts) { gameObject = other; this.contacts = contacts; }
    public GameObject gameObject { get; }
    public ContactPoint2D[] contacts { get; }
  }
}
