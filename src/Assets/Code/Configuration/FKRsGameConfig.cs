using System.Collections.Immutable;
using Assets.Code.Config;
using Assets.Code.Screens.enums;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Extensions;

namespace Assets.Code.Configuration {
  /// <summary>
  /// The game's config: the base settings plus the coin prices (game.coin-currency) and the car
  /// select carousel (game.car-select).
  /// </summary>
  public class FKRsGameConfig : GameConfigBase {
    public const uint version = 1;

    public readonly CoinCurrencySettings coinCurrencySettings;
    public readonly CarSelectCfg carSelectCfg;

    public FKRsGameConfig(IConfig rootConfig) : base(rootConfig) {
      var game = rootConfig.getSubConfig("game");
      var screensParser = new com.beltelor.CalroRa.Configuration.Config.Parser<ScreensEnum>(o => com.beltelor.CalroRa.Configuration.Config.stringParser(o).flatMap(ScreenEnum2.getEnumFromScreenName));
      coinCurrencySettings = game.getSubConfig("coin-currency").mapVal(x => new CoinCurrencySettings(
        x.getInt("lottery-box-price"),
        x.getInt("lottery-additional-car-price"),
        x.getInt("world-coin-price"),
        x.getList("screens-to-show-buy-box", screensParser).ToImmutableArray()
      ));
      carSelectCfg = game.getSubConfig("car-select").mapVal(x => new CarSelectCfg(
        x.getBool("wrap-carousel-around"),
        x.getFloat("selected-page-items-scale"),
        x.getFloat("adjacent-to-selected-page-items-scale"),
        x.getFloat("other-pages-items-scale"),
        x.getInt("space-between-selected-and-adjacent-pages"),
        x.getInt("space-between-other-pages"),
        x.getUInt("items-per-page")
      ));
    }

    public override string ToString() =>
      $"{base.ToString()}[{nameof(coinCurrencySettings)}: {coinCurrencySettings}, {nameof(carSelectCfg)}: {carSelectCfg}]";
  }
}
