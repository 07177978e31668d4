/*
 * Reads the game's settings blocks from JSON through the config library. It checks a small
 * document and the shipped default config, plus bad values that fail the read. Parsing throws a
 * FormatException when the JSON itself is bad. Reading a block into a typed class is a separate
 * step whose errors name the key path.
 */
using Assets.Code.Configuration;
using Assets.Code.Init;
using Assets.Code.Screens.enums;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.LORVARELGame.Configuration;
using UnityEngine;
using Xunit;

public class GameConfigTests : GameTest {
  /// <summary>
  /// Holds just the keys the base config reads, with values that differ from each other so the
  /// assertions can tell them apart.
  /// </summary>
  const string doc = """
    {"game": {"rate-us": {"delay-time": 1.5}, "play-button-position": {"right": 1, "top": 2.5, "scale": 3},
      "general-settings": {"always-refresh-banner": true, "show-banner-screens": ["Play", "Level Select Forwarder"],
        "show-no-ads-screens": ["Start"], "show-offerwall-screens": ["Lottery"],
        "start-screen": {"more-games-enabled": false, "rate-us-enabled": true}},
      "init": {"lorvarel-config-at-nth-level-load": 4, "lorvarel-ads-at-nth-level-load": 0}}}
    """;

  static IConfig parse(string json) => Config.parseJson(json).fold(e => throw new System.FormatException(e), c => c);
  static IConfig shipped => parse(Resources.Load<TextAsset>(Loader.defaultConfigResource).text);

  [Fact]
  public void ponyConfigReadsTheBaseSettings() {
    var c = new PonyGameConfig(parse(doc));
    Assert.Equal(1.5f, c.rateUs.delayTime);
    Assert.Equal((1f, 2.5f, 3f), (c.playButtonPosNew.right, c.playButtonPosNew.top, c.playButtonPosNew.scale));
    var g = c.general;
    Assert.Equal((true, false, true), (g.alwaysRefreshBanner, g.startScreenMoreGamesEnabled, g.startScreenRateUsEnabled));
    // The name "Level Select Forwarder" maps to the LevelSelect screen value.
    Assert.Equal(new[] { ScreensEnum.Play, ScreensEnum.LevelSelect }, g.showBannerScreens);
    Assert.Equal(new[] { ScreensEnum.Start }, g.showNoAdsScreens);
    Assert.Equal(new[] { ScreensEnum.Lottery }, g.showOfferwallScreens);
    Assert.Equal((4u, 0u), (c.init.lorvarelConfigAtNthLevelLoad, c.init.lorvarelAdsAtNthLevelLoad));
  }

  [Fact]
  public void fkrsConfigReadsTheShippedCoinAndCarSelectBlocks() {
    // Reads the shipped default config, so these numbers follow that resource.
    var c = new FKRsGameConfig(shipped);
    var coins = c.coinCurrencySettings;
    Assert.Equal((500, 1000, 5000), (coins.lotteryBoxPrice, coins.lotteryAdditionalCarPrice, coins.worldCoinPrice));
    Assert.Equal(new[] { ScreensEnum.LevelFinished }, coins.screensToShowBuyBox);
    var s = c.carSelectCfg;
    Assert.Equal((true, 1f, 0.8f, 0.6f, 600, 400, 4u), (s.wrapCarouselAround, s.selectedPageItemsScale,
      s.adjacentToSelectedPageItemsScale, s.otherPagesItemsScale, s.spaceBetweenSelectedAndAdjacentPages, s.spaceBetweenOtherPages, s.itemsPerPage));
    Assert.Equal(30f, c.rateUs.delayTime);
  }

  [Fact]
  public void advancedConfigReadsTheShippedFuelSettings() {
    var a = new AdvancedGameConfig(shipped);
    Assert.Equal((100, 600, false), (a.advancedSettings.maxFuel, a.advancedSettings.fuelWaitSecons, a.advancedSettings.freeRefills));
    Assert.Equal(new[] { ScreensEnum.Start, ScreensEnum.LevelSelect }, a.general.showBannerScreens);
  }

  [Fact]
  public void aBadValueFailsTheReadWithAnErrorNamingTheKey() {
    // The cases are an unknown screen name, a renamed key so that "top" is missing, a number where
    // a bool belongs, and a negative value for an unsigned field. Each pair is the text to replace
    // and its replacement, then the key the error must name.
    var cases = new[] {
      ("\"Lottery\"", "\"Shop\"", "game.general-settings.show-offerwall-screens[0]"),
      ("\"top\"", "\"up\"", "game.play-button-position.top"),
      ("\"always-refresh-banner\": true", "\"always-refresh-banner\": 1", "game.general-settings.always-refresh-banner"),
      ("\"lorvarel-ads-at-nth-level-load\": 0", "\"lorvarel-ads-at-nth-level-load\": -1", "game.init.lorvarel-ads-at-nth-level-load"),
    };
    foreach (var (from, to, key) in cases) {
      var cfg = parse(doc.Replace(from, to));
      // The JSON still parses, so the failure comes only from tryRead building the typed config,
      // and its error text must quote the key.
      Assert.Contains($"'{key}'", cfg.tryRead(() => new PonyGameConfig(cfg)).fold(e => e.ToString(), _ => "read"));
    }
  }
}
