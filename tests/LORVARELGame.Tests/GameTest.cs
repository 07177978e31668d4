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
    Engine.reset();
    Engine.persistentDataPath = dataDir;
    Engine.isEditor = false;
    Application.logMessageReceived += onLog;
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
    Engine.reset();
    if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
  }
}
