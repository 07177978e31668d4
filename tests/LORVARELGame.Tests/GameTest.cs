using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine with its own persistent data folder, and fails it when an
/// engine message threw.
/// </summary>
public abstract class GameTest : IDisposable {
  protected readonly List<string> logs = new List<string>();
  protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "lorvarel-test-" + Guid.NewGuid().ToString("N"));

  protected GameTest() {
    resetEngine();
    Application.dataPath = dataDir;
    Application.editor = false;
    Application.logMessageReceived += onLog;
  }

  /// <summary>
  /// Forgets every object, resets Time and drops the in-memory PlayerPrefs, as a new run of the game.
  /// </summary>
  protected static void resetEngine() {
    foreach (var g in GameObject.all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
    GameObject.all.Clear();
    UnityEngine.Object.pending.Clear();
    Time.time = Time.deltaTime = 0;
    Time.fixedDeltaTime = 0.02f;
    PlayerPrefs.cache = null;
  }

  void onLog(string condition, string stackTrace, LogType type) => logs.Add($"{type}: {condition}");

  /// <summary>
  /// Builds the example's scene and runs its first frame, which starts the Loader.
  /// </summary>
  protected static DemoScene startScene() {
    var scene = new DemoScene();
    Engine.frame(0.1f);
    return scene;
  }

  protected static void frames(int n, float deltaTime = 0.1f) {
    for (var i = 0; i < n; i++) Engine.frame(deltaTime);
  }

  /// <summary>
  /// Reads a field the scene sets up but the class keeps to itself.
  /// </summary>
  protected static T field<T>(object o, string name) => DemoScene.field<T>(o, name);

  public void Dispose() {
    Application.logMessageReceived -= onLog;
    resetEngine();
    if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
  }
}
