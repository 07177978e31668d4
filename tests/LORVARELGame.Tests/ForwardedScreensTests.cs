/*
 * Checks the screens that forward to a per-world prefab: level select, level finished and car
 * select. Each test checks that the forwarder fills its current screen from saved progress and
 * re-emits its events. On a world switch, it destroys the old screen and builds the new world's
 * one with the same world, analytics and incentive state.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Currency;
using Assets.Code.Levels.Instance;
using Assets.Code.Models;
using Assets.Code.Screens;
using com.beltelor.CalroRa.Functional;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class ForwardedScreensTests : GameTest {
  /// <summary>
  /// A car-select screen that claims the back press, so the test can tell which prefab is in use.
  /// </summary>
  class BackScreen : CarSelectScreenBase {
    public override bool handleBack() => true;
  }

  /// <summary>
  /// Includes inactive buttons, so hidden levels still show up in the list.
  /// </summary>
  static string[] shown(LevelSelectScreen screen) =>
    screen.GetComponentsInChildren<LevelButton>(true).Select(b => b.achievementsText.text).ToArray();

  [Fact]
  public void theLevelSelectShowsEachLevelsAchievementsAndReEmitsTheLevelClicked() {
    var s = startScene();
    PlayerPrefs.SetInt("forest|completed|0", 2);
    var clicked = new List<LevelId>();
    s.levelSelect.levelClick.subscribe(clicked.Add);
    s.levelSelect.enable();
    // Forest level 0 has 2 of its 3 achievements saved; level 1 has none of its 2.
    Assert.Equal(new[] { "2/3", "0/2" }, shown(s.levelSelect.currentScreen));
    Engine.click(s.levelSelect.currentScreen.GetComponentsInChildren<LevelButton>()[1].gameObject);
    Assert.Equal(new[] { new LevelId(1) }, clicked);
  }

  [Fact]
  public void theFinishScreenShowsTheResultsAndTheIncentiveAndReEmitsItsAdRequests() {
    var f = startScene().levelFinished;
    int interstitials = 0, incentivized = 0;
    f.showInterstitial.subscribe(_ => interstitials++);
    f.showIncentivized.subscribe(_ => incentivized++);
    f.enable();
    // Level id 1 shows as "Level 2". The 40 units of fuel come from the advanced result, and no
    // currency is passed.
    f.refresh(new LevelId(1), new LevelCompletedData(2, 150), F.some(new AdvancedLevelResult(40)), F.none<GlobalCurrency>());
    var screen = (LevelFinishedScreen) f.currentScreen;
    Assert.Equal("Level 2: achievements: 2, coins won: 150, fuel left: 40", screen.resultText.text);
    Assert.False(screen.incentiveButton.activeSelf);
    f.availableIncentive.value = true;
    Assert.True(screen.incentiveButton.activeSelf);
    Engine.click(screen.continueButton);
    Engine.click(screen.incentiveButton);
    // Continue asks for one interstitial ad and the incentive button for one incentivized ad.
    Assert.Equal((1, 1), (interstitials, incentivized));
  }

  [Fact]
  public void aWorldSwitchReplacesEachForwardedScreenWithTheNewWorldsOne() {
    var s = new DemoScene();
    var desert = s.loader.worlds[1];
    // The desert prefab is edited before the switch: one of its level buttons is hidden and its
    // car-select screen is swapped for BackScreen.
    desert.levelSelectScreenPrefab.GetComponentsInChildren<LevelButton>()[1].gameObject.SetActive(false);
    var back = new GameObject("Back");
    Engine.makePrefab(back);
    desert.carSelectScreenPrefab = back.AddComponent<BackScreen>();
    Engine.frame(0.1f);
    PlayerPrefs.SetInt("desert|completed|1", 1);
    s.levelFinished.availableIncentive.value = true;
    var old = s.levelSelect.currentScreen;
    Assert.False(s.carSelect.handleBack());

    var world = s.loader.selectedWorld.value = s.loader.worldModels[1];
    Assert.True(old != null);
    frames(1);
    // The destroyed old screen compares equal to null only after the frame has run.
    Assert.True(old == null);
    var now = s.levelSelect.currentScreen;
    Assert.Same(s.levelSelect.transform, now.transform.parent);
    Assert.Same(world, field<WorldModel>(now, "world"));
    Assert.Same(s.loader.analytics, field<object>(now, "analytics"));
    // Inactive buttons also get the new world.
    Assert.All(now.GetComponentsInChildren<LevelButton>(true), b => Assert.Same(world, field<WorldModel>(b, "world")));
    s.levelSelect.tick();
    // After the tick the text shows desert progress: level 1 has 1 of its 2 achievements saved.
    Assert.Equal(new[] { "0/3", "1/2" }, shown(now));
    // Incentive availability set before the switch carries over to the new finish screen.
    Assert.True(((LevelFinishedScreen) s.levelFinished.currentScreen).incentiveButton.activeSelf);
    Assert.True(s.carSelect.handleBack());
  }
}
