using System.Collections.Generic;
using System.Linq;
using Assets.Code;
using Assets.Code.Models;
using Assets.Code.UI;
using Assets.Code.Utils;
using Assets.Vendor.CalroRa.Components.Forwarders;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class EngineComponentsTests : GameTest {
  [Fact]
  public void theRopeChainsItsLinksFromStartToEndAndItsMeshFollowsThem() {
    var rope = new DemoScene().rope;
    rope.startPoint.localPosition = new Vector3(1, 2, 0);
    var end = rope.endPoint.gameObject.AddComponent<Rigidbody2D>();
    var bare = new GameObject("Bridge").AddComponent<RopeGenerator>();
    // In one frame the rope builds its links and joints, and the bridge with no body only logs.
    frames(1);
    // The two copies of the body, then the body itself.
    var links = rope.GetComponentsInChildren<Rigidbody2D>();
    Assert.Same(rope.body, links[2]);
    var joints = rope.GetComponentsInChildren<DistanceJoint2D>();
    // The chain of joints runs from the start point, which has no body, through both copies and
    // the body to the end point's body.
    Assert.Equal(new object[] { null, links[0], links[1], end }, joints.Select(j => (object) j.connectedBody));
    Assert.Equal("(1.0, 2.0)", joints[0].connectedAnchor.ToString());
    Assert.All(joints, j => Assert.True(j.distance == 2 && j.maxDistanceOnly && !j.autoConfigureDistance && !j.autoConfigureConnectedAnchor));
    var mesh = rope.GetComponent<MeshFilter>().sharedMesh;
    // Five nodes (start, three links, end) give 4 segments. At 5 points per segment plus the last
    // point, that is 21 points, with two vertices per point.
    Assert.Equal(((3 + 2) - 1) * 5 + 1, mesh.vertices.Length / 2);
    // One triangle for each vertex after the first two, as in a strip: 42 vertices give 40
    // triangles.
    Assert.Equal(mesh.vertices.Length - 2, mesh.triangles.Length / 3);
    links[2].transform.localPosition = new Vector3(5, 3, 0);
    frames(1);
    var v = mesh.vertices;
    // Vertices 30 and 31 are point 15, which is 3 segments times 5 along. That is the body's node,
    // so their midpoint follows the moved body.
    Assert.Equal("(5.0, 3.0, 0.0)", ((v[30] + v[31]) * 0.5f).ToString());
    Assert.Null(bare.GetComponent<MeshFilter>().sharedMesh);
    Assert.Contains("Log: [INFO] Body not assigned to bridge: Bridge", logs);
    // Copies of a body under a moved parent start where the body stood.
    var moved = new DemoScene().rope;
    moved.transform.localPosition = new Vector3(4, 1, 0);
    moved.body.transform.localPosition = new Vector3(1, 0, 0);
    frames(1);
    // Both copies and the body end up at the body's local position (1, 0, 0), whatever the
    // parent's offset.
    Assert.All(moved.GetComponentsInChildren<Rigidbody2D>(), l => Assert.Equal("(1.0, 0.0, 0.0)", l.transform.localPosition.ToString()));
  }

  [Fact]
  public void wheelMudFlowsOnlyAfterAContactOnALayerInTheMask() {
    var wheel = startScene().wheel;
    wheel.emmisionRate = 0.5f;
    wheel.speedRate = 2;
    wheel.posBack = new Vector3(-1, 0, 0);
    var joint = wheel.wheelJoint;
    var emission = wheel.mudParticles.emission;
    // Each step sends one ground contact at (3, 1) with normal (-1, 0) on the given layer, then
    // runs one physics step.
    void step(int layer) {
      joint.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Ground") { layer = layer }, new ContactPoint2D(new Vector2(3, 1), new Vector2(-1, 0))));
      Engine.fixedStep();
    }
    joint.jointSpeed = -200;
    step(8);
    Assert.True(emission.enabled);
    // Rate is |jointSpeed| × emmisionRate = 200 × 0.5 = 100, and start speed is 200 × speedRate =
    // 400.
    Assert.Equal(100, emission.rate.constant);
    Assert.Equal(400, wheel.mudParticles.startSpeed);
    Assert.Equal("(3.0, 1.0, 0.0)", wheel.particlesParent.position.ToString());
    Assert.Equal("(0.0, 0.0, 90.0)", wheel.particlesParent.rotation.eulerAngles.ToString());
    // A negative joint speed points the spray at 150 degrees; the positive speed later gives 30.
    Assert.Equal("(0.0, 0.0, 150.0)", wheel.particlesInner.localEulerAngles.ToString());
    Assert.Equal("(-1.0, 0.0, 0.0)", wheel.particlesInner.localPosition.ToString());
    Engine.fixedStep();
    // A physics step with no new contact stops the mud.
    Assert.False(emission.enabled);
    // Layer 3 is outside the mask, so that contact starts nothing.
    step(3);
    Assert.False(emission.enabled);
    joint.jointSpeed = 50;
    step(8);
    Assert.True(emission.enabled);
    Assert.Equal("(0.0, 0.0, 30.0)", wheel.particlesInner.localEulerAngles.ToString());
  }

  [Fact]
  public void theSpinnerTurnsByItsRatePerSecondAndResetPutsBackItsStart() {
    var spinner = new DemoScene().rotating.transform;
    spinner.localEulerAngles = new Vector3(0, 0, 30);
    frames(2, 0.5f);
    // Two half-second frames turn it from 30 to 120 degrees, which is 90 degrees per second.
    Assert.Equal("(0.0, 0.0, 120.0)", spinner.localEulerAngles.ToString());
    spinner.GetComponent<RotateAnimation>().reset();
    Assert.Equal("(0.0, 0.0, 30.0)", spinner.localEulerAngles.ToString());
  }

  [Fact]
  public void aMudSplashOfThePlayScreensCarSpawnsDirtAtMostOnceASecond() {
    var scene = startScene();
    int dirt() => Object.FindObjectsOfType<GameObject>().Count(g => g.name.StartsWith("Dirt"));
    void splash(GameObject into) {
      // The splash reaches every floating part of the play screen's car, as if all of them hit the
      // same object.
      foreach (var f in scene.play.car.GetComponentsInChildren<WaterFloatSimple>()) f.SendMessage("OnCollisionEnter2D", new Collision2D(into));
    }
    splash(scene.rock);
    Assert.Equal(0, dirt());
    splash(scene.mud);
    Assert.Equal(1, dirt());
    frames(5);
    // Half a second after the first dirt, a new splash spawns nothing.
    splash(scene.mud);
    Assert.Equal(1, dirt());
    frames(6);
    // Eleven frames (1.1 s) after the first dirt, the second one is let through.
    splash(scene.mud);
    Assert.Equal(2, dirt());
  }

  /// <summary>
  /// Drops the first triangle, so the test can see whether ModifyVertices ran.
  /// </summary>
  class DropFirstTriangle : GradientBase {
    public override void ModifyVertices(List<UIVertex> l) => l.RemoveRange(0, 3);
  }

  [Fact]
  public void onlyAnActiveMeshEffectSendsTheVertexStreamThroughModifyVertices() {
    var vh = new VertexHelper();
    vh.AddUIVertexTriangleStream(new List<UIVertex>(new UIVertex[6]));
    var fx = new GameObject("Label").AddComponent<DropFirstTriangle>();
    var stream = new List<UIVertex>();
    fx.gameObject.SetActive(false);
    fx.ModifyMesh(vh);
    vh.GetUIVertexStream(stream);
    // While the object is inactive, the six vertices pass through unchanged.
    Assert.Equal(6, stream.Count);
    fx.gameObject.SetActive(true);
    fx.ModifyMesh(vh);
    vh.GetUIVertexStream(stream);
    Assert.Equal(3, stream.Count);
  }

  [Fact]
  public void aMousePressIsForwardedAndTheWonCarButtonShowsItsCar() {
    var forwarder = new GameObject("Chest").AddComponent<OnMouseDownForwarder>();
    var presses = 0;
    forwarder.onMouseDown.subscribe(_ => presses++);
    // The forwarder passes the engine's mouse-press message to its subscribers.
    forwarder.SendMessage("OnMouseDown");
    Assert.Equal(1, presses);
    var car = new GameObject("Jeep").AddComponent<BaseCar>();
    var button = new GameObject("Won").AddComponent<CarButtonWon>();
    button.setModel(new CarsSkinModel(car));
    Assert.Same(car, button.car);
  }
}
