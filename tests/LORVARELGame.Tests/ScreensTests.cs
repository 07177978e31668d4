/*
 * Checks the level info screen's text and controls toggle, the car unlock screen's active-button
 * rule, and how screens name themselves and answer disable. Screen names come from the class, or
 * from a screen name plus a suffix.
 */
using System.Linq;
using System.Reflection;
using Assets.Code;
using Assets.Code.Models;
using Assets.Code.Screens.enums;
using UnityEngine;
using UnityStandIn;
using Xunit;
using Screen = Assets.Code.Screens.Screen;

public class ScreensTests : GameTest {
  [Fact]
  public void theLevelInfoShowsTheSelectedWorldsLevelAndTogglesTheControls() {
    var s = startScene();
    var info = s.levelInfo;
    // Settings is shared state that the engine reset doesn't touch, so the old value is put back
    // in the finally.
    var was = Settings.accelerometerControls.value;
    try {
      Settings.accelerometerControls.value = false;
      PlayerPrefs.SetInt("desert|completed|1", 1);
      info.enable();
      info.refresh(new LevelId(0));
      // Forest level 0 has three achievements and no saved progress, so it shows 0 stars.
      Assert.Equal(("Finish, No crash, Under 60 s", "0"), (info.achevmenText.text, info.starsText.text));
      s.loader.selectedWorld.value = s.loader.worldModels[1];
      info.refresh(new LevelId(1));
      // After the world switch, the same screen reads the desert's level 1 and its saved count of
      // 1.
      Assert.Equal(("Finish, All coins", "1"), (info.achevmenText.text, info.starsText.text));
      Assert.Equal((false, true), (info.controlsTilt.activeSelf, info.controlsButtons.activeSelf));
      // Clicking the buttons control turns tilt on and swaps which control is shown; clicking tilt
      // turns it back.
      Engine.click(info.controlsButtons);
      Assert.Equal((true, true, false), (Settings.accelerometerControls.value, info.controlsTilt.activeSelf, info.controlsButtons.activeSelf));
      Engine.click(info.controlsTilt);
      Assert.Equal((false, false, true), (Settings.accelerometerControls.value, info.controlsTilt.activeSelf, info.controlsButtons.activeSelf));
    } finally {
      Settings.accelerometerControls.value = was;
    }
  }

  [Fact]
  public void theCarUnlockScreenHasActiveButtonsWhileAnyOfThemOrTheCoinButtonIsActive() {
    var u = startScene().carUnlock;
    foreach (var b in u.buttons) b.SetActive(false);
    // With every button off, the coin button alone keeps the screen counted as having active
    // buttons.
    Assert.True(u.hasActiveButtons);
    u.buyWithCoins.gameObject.SetActive(false);
    Assert.False(u.hasActiveButtons);
    u.buttons[1].SetActive(true);
    Assert.True(u.hasActiveButtons);
  }

  [Fact]
  public void aScreenIsNamedFromItsClassOrScreenNameAndTellsWhetherItIsKeptInHistory() {
    var screens = startScene().loader.screens;
    Assert.Equal(new[] { "Car Select", "Level Select", "Level Finished", "Advanced Level Info", "Car Unlock", "Play" },
      screens.Select(x => x.analyticsScreenName));
    // Advanced Level Info and Car Unlock have no screen type.
    Assert.Equal(new[] { "Some(CarSelect)", "Some(LevelSelect)", "Some(LevelFinished)", "None", "None", "Some(Play)" },
      screens.Select(x => x.ScreenType.ToString()));
    // The suffix is a private field, so reflection sets it to show how it is added to the name.
    typeof(Screen).GetField("nameSuffix", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screens[5], "Won");
    Assert.Equal("Play Won", screens[5].analyticsScreenName);
    // Disable is called on each screen with Play as the next screen, and each one's answer is
    // checked. All of them end up inactive.
    Assert.Equal(new[] { true, true, false, false, true, true }, screens.Select(x => x.disable(screens[5])));
    Assert.DoesNotContain(screens, x => x.gameObject.activeSelf);
  }
}
