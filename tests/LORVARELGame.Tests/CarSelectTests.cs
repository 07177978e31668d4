/*
 * Checks the demo scene's car select screen: carousel pages of car buttons with locked cars
 * starred, prev, next and pagination clicks, the page it opens on, the pick it remembers across a
 * restart, layout taken from the config, and the random car button. The helpers read the screen's
 * fields by name, and click performs one click and then runs one frame, so each assert sees the
 * result of that click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens;
using Assets.Code.UI;
using com.beltelor.CalroRa.Logger;
using com.beltelor.LORVARELGame.Configuration;
using DG.Tweening;
using game_general.Utils.Behaviours;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class CarSelectTests : GameTest {
  readonly List<string> picked = new List<string>();

  /// <summary>
  /// Each car click is recorded in picked by its prefab's name.
  /// </summary>
  DemoScene start(DemoScene s = null) {
    s = s ?? startScene();
    s.carSelect.carClick.subscribe(c => picked.Add(c.prefab.name));
    return s;
  }

  static CarSelectScreen screen(DemoScene s) => (CarSelectScreen) s.carSelect.currentScreen;
  static Carousel carousel(DemoScene s) => field<Carousel>(screen(s), "carousel");
  static int page(DemoScene s) => carousel(s).page.value;
  static CarButtonLockable[] buttons(DemoScene s, int p) => carousel(s).elements[p].GetComponentsInChildren<CarButtonLockable>();
  // Titles, a locked car marked with *.
  static string[] titles(DemoScene s, int p) => buttons(s, p).Select(b => b.playButtonText.text + (b.lockGO.activeSelf ? "*" : "")).ToArray();
  /// <summary>
  /// The direction of the first DOTweenAnimation under the screen; these asserts see forward or
  /// backwards.
  /// </summary>
  static string popUp(DemoScene s) => screen(s).GetComponentsInChildren<DOTweenAnimation>()[0].lastDirection;
  static void click(GameObject go) { Engine.click(go); frames(1); }
  static void click(DemoScene s, string button) => click(field<Component>(screen(s), button).gameObject);

  [Fact]
  public void pagesTheWorldsCarsAndRemembersTheUnlockedCarPicked() {
    var s = start();
    Assert.Equal(new[] { "Buggy*", "Bus*", "Jeep*", "Quad*" }, titles(s, 0));
    Assert.Equal(new[] { "Truck", "Van" }, titles(s, 1));
    // Nothing saved yet: it opens on the page of the world's first unlocked car.
    Assert.Equal((1, "backwards"), (page(s), popUp(s)));
    // Next on the last page goes to page 0, playing forward.
    click(s, "nextButton");
    Assert.Equal((0, "forward"), (page(s), popUp(s)));
    click(s, "prevButton");
    click(s, "prevButton");
    Assert.Equal(0, page(s));
    Assert.Equal(new[] { "Car next button", "Car prev button", "Car prev button" },
      s.loader.gaClient.received.Select(e => e.ToString()).Where(e => e.StartsWith("GAEvent[ui_button_click")).Select(e => e[33..^1]));
    // Model 4 is the Bus shown second on page 0, so the model order differs from the order on
    // screen.
    s.loader.worldModels[0].carsSkinModels[4].isUnlocked.value = true;
    Assert.Equal(new[] { "Buggy*", "Bus", "Jeep*", "Quad*" }, titles(s, 0));
    click(buttons(s, 0)[1].gameObject);
    Assert.Equal(new[] { "Bus" }, picked);
    // A fresh engine and scene open on page 0, the page of the Bus picked before.
    resetEngine();
    s = startScene();
    Assert.Equal(0, page(s));
  }

  [Fact]
  public void pagesAndPaginationFollowTheConfigAndTheCarCount() {
    // Three config values change, 4 to 5, true to false and 600 to 100. The asserts below show
    // them as five cars per page, no wrap when prev is clicked on page 0, and 100 as the second
    // page's x.
    var json = Resources.Load<TextAsset>("default-config").text.Replace("page\": 4", "page\": 5")
      .Replace("around\": true", "around\": false").Replace("pages\": 600", "pages\": 100");
    // The edited JSON is stored under every cache path for the current config version, and the
    // scene built next uses it.
    foreach (var p in LORVARELCache.pathFor(new CfgVer(FKRsGameConfig.version)))
      LORVARELCache.store(p, new ConfigJsonWithSource(new ConfigJsonWithSource.Urls(new Uri("http://f.test/"), new Uri("http://r.test/")), json), Log.@default);
    var s = new DemoScene();
    var desert = s.loader.worlds[1];
    // Fifty-one cars in world 1 make 11 pages at five per page (10 full pages and 1 car), checked
    // after the world switch below.
    desert.cars = Enumerable.Repeat(desert.cars[0], 51).ToArray();
    Engine.frame(0.1f);
    // World 0's six cars make a full page of 5 and a page of 1.
    Assert.Equal(new[] { 5, 1 }, carousel(s).elements.Select(e => e.GetComponentsInChildren<CarButtonLockable>(true).Length));
    var bar = field<BlockBar>(screen(s), "pagination");
    Assert.Equal(2u, bar.maxActions);
    Assert.Equal((100f, 0.8f), (carousel(s).elements[1].transform.localPosition.x, carousel(s).elements[1].transform.localScale.x));
    click(s, "prevButton");
    Assert.Equal(0, page(s));
    // A click on the second pagination block goes to page 1 and lights two blocks.
    click(field<List<GameObject>>(bar, "blocks")[1]);
    Assert.Equal((1, 2), (page(s), bar.activeActions));
    click(s, "nextButton");
    Assert.Equal(1, page(s));
    s.loader.selectedWorld.value = s.loader.worldModels[1];
    Assert.Equal(11, carousel(s).elements.Count);
    // With 11 pages the pagination bar is hidden.
    Assert.False(field<BlockBar>(screen(s), "pagination").gameObject.activeSelf);
  }

  [Fact]
  public void aClickOnAnotherPageScrollsOnlyUnlockedCarsAreRememberedAndEnablingRebuilds() {
    var s = start();
    var quad = buttons(s, 0)[3].gameObject;
    // A click on a car of a page not shown only scrolls to that page and picks nothing.
    click(quad);
    Assert.Equal(0, page(s));
    Assert.Empty(picked);
    // The second click picks Quad though it is locked; being locked it is not remembered, so the
    // rebuilt screen below opens on page 1 again.
    click(quad);
    Assert.Equal(new[] { "Quad" }, picked);
    var oldPage = carousel(s).elements[0];
    s.carSelect.disable();
    s.carSelect.enable();
    Assert.Equal(1, page(s));
    // Disable and enable build new page objects.
    Assert.NotSame(oldPage, carousel(s).elements[0]);
    Assert.Equal(new[] { "Buggy*", "Bus*", "Jeep*", "Quad*" }, titles(s, 0));
  }

  [Fact]
  public void theRandomButtonPicksAnUnlockedCarAfterTheDelayOrOnlyWarns() {
    var s = start();
    var models = s.loader.worldModels[0].carsSkinModels;
    foreach (var m in models) m.isUnlocked.value = false;
    // The Button lives inside the object held in the playRandomCarButton field.
    var random = field<UnityEngine.UI.Button>(field<object>(screen(s), "playRandomCarButton"), "button").gameObject;
    // With every car locked, the click only logs a warning and picks nothing, even ten frames
    // later.
    click(random);
    frames(10);
    Assert.Empty(picked);
    Assert.Contains(logs, l => l.StartsWith("Warning: [WARN] Can't pick random car"));
    models[0].isUnlocked.value = true;
    // Model 0 is the Jeep. The carousel moves to its page at once, the Jeep button is at 0.9 scale
    // three frames later, and the pick happens only after six more frames, when the scale is back
    // at 1.
    click(random);
    Assert.Equal(0, page(s));
    frames(3);
    var jeep = buttons(s, 0)[2].transform;
    Assert.Equal(0.9f, jeep.localScale.x);
    Assert.Empty(picked);
    frames(6);
    Assert.Equal(new[] { "Jeep" }, picked);
    Assert.Equal(1f, jeep.localScale.x);
  }
}
