/*
 * Checks what the loader does on its first frame with no cached config. It builds both world
 * models and selects the first, and gives each screen and forwarded screen the shared world,
 * analytics and config. It then enables only car select, reports the start, and shows a zero coin
 * balance.
 */
using System.Linq;
using Assets.Code.Models;
using Assets.Code.Screens;
using Xunit;

public class LoaderTests : GameTest {
  [Fact]
  public void startGivesEveryScreenTheWorldTheAnalyticsAndTheConfigAndEnablesTheFirst() {
    var scene = startScene();
    var loader = scene.loader;

    Assert.Equal(new[] { "forest", "desert" }, loader.worldModels.Select(w => w.binding.prefix));
    Assert.Same(loader.worldModels[0], loader.selectedWorld.value);
    Assert.Equal(500, loader.gameConfig.coinCurrencySettings.lotteryBoxPrice);
    // Each screen must hold the loader's own objects, not copies.
    foreach (var screen in loader.screens) {
      Assert.Same(loader.selectedWorld, field<object>(screen, "selectedWorld"));
      Assert.Same(loader.analytics, field<object>(screen, "analytics"));
      Assert.Same(loader.gameConfig, field<object>(screen, "gameConfig"));
    }
    // Only the first screen, Car Select, is active after start.
    Assert.Equal(new[] { "Car Select" }, loader.screens.Where(s => s.gameObject.activeSelf).Select(s => s.analyticsScreenName));
    // The forwarded screens got the selected world too.
    Assert.Same(loader.worldModels[0], field<WorldModel>(scene.carSelect.currentScreen, "world"));
    Assert.Same(loader.analytics, field<object>(scene.levelSelect.currentScreen, "analytics"));
    // The start was reported: no cached config was there.
    Assert.Contains(loader.gaClient.received, e => e.ToString() == "GAEvent[loader_init_cfg_tlpgame, label: not-cached]");
    Assert.Equal("0", scene.currency.currencyText.text);
  }
}
