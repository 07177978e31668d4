using System;
using System.Linq;
using Assets.Code;
using Assets.Code.Levels.Instance;
using Assets.Code.Models;
using Assets.Code.Screens;
using com.beltelor.CalroRa.Components;
using com.beltelor.CalroRa.Components.DebugConsole;
using com.beltelor.CalroRa.Functional;
using UnityEngine;
using UnityStandIn;

/// <summary>
/// Plays the engine's part: builds the scene, starts it, runs frames, sends clicks and
/// collisions, and prints what the game did.
/// </summary>
public static class Program {
  const float frameTime = 0.1f;

  /// <summary>
  /// The geocoding service's URL may be given; else one is started on 127.0.0.1.
  /// </summary>
  public static void Main(string[] args) {
    var scene = new DemoScene();
    Engine.frame(frameTime);
    var loader = scene.loader;
    Console.WriteLine($"Config: {loader.gameConfig}");
    Console.WriteLine($"Screens shown: {string.Join(", ", loader.screens.Where(s => s.gameObject.activeInHierarchy).Select(s => s.analyticsScreenName))}");

    var cars = (CarSelectScreen) scene.carSelect.currentScreen;
    scene.carSelect.carClick.subscribe(car => Console.WriteLine($"Car picked: {car}"));
    printPages(scene);
    click(field<UIClickForwarder>(cars, "nextButton").gameObject);
    Console.WriteLine($"After next: page {carousel(cars).page.value + 1}");
    var pageButtons = carousel(cars).elements[carousel(cars).page.value].GetComponentsInChildren<CarButtonLockable>();
    click(pageButtons[0].gameObject);
    click(field<UnityEngine.UI.Button>(field<object>(cars, "playRandomCarButton"), "button").gameObject);
    frames(20);

    var coins = scene.currency;
    Console.WriteLine($"Coins at start: {coins.totalCurrency.value}");
    DConsole.instance.show();
    DConsole.instance.run("GlobalCurrency/Add coins");
    Console.WriteLine($"Bought a box: {coins.canAndBuyBox()}; balance {coins.totalCurrency.value}");
    frames(25);
    Console.WriteLine($"Coins shown after 2.5 s: {coins.currencyText.text}");

    scene.levelSelect.levelClick.subscribe(l => Console.WriteLine($"Level clicked: {l}"));
    scene.levelSelect.enable();
    click(scene.levelSelect.currentScreen.GetComponentsInChildren<LevelButton>()[1].gameObject);
    Console.WriteLine($"Level buttons show: {string.Join(", ", scene.levelSelect.currentScreen.GetComponentsInChildren<LevelButton>().Select(b => b.achievementsText.text))}");
    scene.levelFinished.showInterstitial.subscribe(_ => Console.WriteLine("Finish screen asks for an interstitial"));
    scene.levelFinished.availableIncentive.value = true;
    scene.levelFinished.refresh(new LevelId(1), new LevelCompletedData(2, 150), F.some(new AdvancedLevelResult(40)), F.some(coins));
    var finish = (LevelFinishedScreen) scene.levelFinished.currentScreen;
    Console.WriteLine($"Finish screen shows: {finish.resultText.text}; incentive button shown: {finish.incentiveButton.activeSelf}");
    click(finish.continueButton);
    scene.levelInfo.enable();
    scene.levelInfo.refresh(new LevelId(0));
    Console.WriteLine($"Level info: {scene.levelInfo.achevmenText.text}; completed {scene.levelInfo.starsText.text}");
    click(scene.levelInfo.controlsButtons);
    Console.WriteLine($"Tilt controls: {Settings.accelerometerControls.value}; tilt control shown: {scene.levelInfo.controlsTilt.activeSelf}");
    Console.WriteLine($"Car unlock screen has active buttons: {scene.carUnlock.hasActiveButtons}");

    loader.selectedWorld.value = loader.worldModels[1];
    frames(1);
    Console.WriteLine($"World switched to {loader.selectedWorld.value.binding.prefix}; old car select destroyed: {cars == null}");
    printPages(scene);

    foreach (var floater in scene.play.car.GetComponentsInChildren<Assets.Code.Utils.WaterFloatSimple>()) {
      floater.SendMessage("OnCollisionEnter2D", new Collision2D(scene.mud, new ContactPoint2D(Vector2.zero, Vector2.up)));
      floater.SendMessage("OnCollisionEnter2D", new Collision2D(scene.rock, new ContactPoint2D(Vector2.zero, Vector2.up)));
    }
    Console.WriteLine($"Dirt spawned on screen: {GameObject.FindObjectsOfType<GameObject>().Count(g => g.name.StartsWith("Dirt"))}");

    var ground = new GameObject("Ground") { layer = 8 };
    scene.wheel.wheelJoint.jointSpeed = -200;
    scene.wheel.wheelJoint.SendMessage("OnCollisionEnter2D", new Collision2D(ground, new ContactPoint2D(new Vector2(3, 1), new Vector2(1, 0))));
    Engine.fixedStep();
    var emission = scene.wheel.mudParticles.emission;
    Console.WriteLine($"Mud: emitting {emission.enabled}, rate {emission.rate.constant}, start speed {scene.wheel.mudParticles.startSpeed}, at {scene.wheel.particlesParent.position}");
    Engine.fixedStep();
    Console.WriteLine($"Mud without contact: emitting {scene.wheel.mudParticles.emission.enabled}");

    var mesh = scene.rope.GetComponent<MeshFilter>().sharedMesh;
    Console.WriteLine($"Rope: {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles");
    Console.WriteLine($"Spinner turned to {scene.rotating.transform.localEulerAngles}");

    Console.WriteLine($"GA received: {string.Join(", ", loader.gaClient.received)}");
    Console.WriteLine($"Firebase received: {string.Join(", ", loader.firebaseClient.received)}");
    Services.run(args.FirstOrDefault());
  }

  static void printPages(DemoScene scene) {
    var screen = (CarSelectScreen) scene.carSelect.currentScreen;
    var pages = carousel(screen).elements;
    for (var p = 0; p < pages.Count; p++)
      Console.WriteLine($"Car page {p + 1}: " + string.Join(", ", pages[p].GetComponentsInChildren<CarButtonLockable>().Select(b =>
        $"{b.playButtonText.text} ({(b.lockGO.activeSelf ? "locked" : "play")})")));
    Console.WriteLine($"Car select opens on page {carousel(screen).page.value + 1} of {pages.Count}");
  }

  static Assets.Code.UI.Carousel carousel(CarSelectScreen screen) => field<Assets.Code.UI.Carousel>(screen, "carousel");

  static T field<T>(object o, string name) => DemoScene.field<T>(o, name);

  static void click(GameObject go) { Engine.click(go); frames(1); }

  static void frames(int n) { for (var i = 0; i < n; i++) Engine.frame(frameTime); }
}
