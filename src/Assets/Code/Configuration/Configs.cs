/*
 * Builds the game's top-level configuration by reading a game section from a root IConfig and
 * turning its rate-us, play-button-position, general-settings and init subsections into value
 * structs. GameConfigBase stores the four results in readonly fields and has two ways in: a public
 * constructor taking ready-made values and a protected one that parses them; PonyGameConfig
 * exposes both. Screen lists are parsed element by element from names into ScreensEnum values. The
 * file also declares CoinCurrencySettings and its own PlayButtonPosNew.
 */
using System.Collections.Immutable;
using Assets.Code.Config;
using Assets.Code.Screens.enums;
using UnityEngine;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Data;

namespace Assets.Code.Configuration {
    public abstract class GameConfigBase {
        public readonly RateUsData rateUs;
        /// <summary>
        /// Inside this namespace PlayButtonPosNew resolves to the struct declared at the end of
        /// this file, not the same-named one from the imported Assets.Code.Config, because types in
        /// the enclosing namespace win over using directives.
        /// </summary>
        public readonly PlayButtonPosNew playButtonPosNew;
        public readonly GeneralGameSettings general;
        public readonly InitGameSettings init;

        public GameConfigBase(RateUsData rateUs, PlayButtonPosNew playButtonPosNew, GeneralGameSettings general, InitGameSettings init) {
            this.rateUs = rateUs;
            this.playButtonPosNew = playButtonPosNew;
            this.general = general;
            this.init = init;
        }

        /// <summary>
        /// Every section is read through the one game sub-config, so each key below is relative to
        /// it; each mapVal call turns one subsection into its struct.
        /// </summary>
        protected GameConfigBase(IConfig rootConfig) {
            var defaultGame = rootConfig.getSubConfig("game");

            // delay-time passes through Duration.fromSeconds before it reaches RateUsData's float
            // delayTime.
            rateUs = defaultGame.getSubConfig("rate-us").mapVal(x => new RateUsData(Duration.fromSeconds(x.getFloat("delay-time"))));
            playButtonPosNew = defaultGame.getSubConfig("play-button-position").mapVal(x => new PlayButtonPosNew(x.getFloat("right"), x.getFloat("top"), x.getFloat("scale")));
            // Each list element is first read as a string, then flatMap hands it to
            // ScreenEnum2.getEnumFromScreenName, so an element is accepted only when both the
            // string read and the name lookup succeed.
            var screensParser = new com.beltelor.CalroRa.Configuration.Config.Parser<ScreensEnum>(o => com.beltelor.CalroRa.Configuration.Config.stringParser(o).flatMap(ScreenEnum2.getEnumFromScreenName));

            // The six values go in the order of the GeneralGameSettings constructor in
            // Assets.Code.Config, the no-ads screens third.
            general = defaultGame.getSubConfig("general-settings").mapVal(
                    x => new GeneralGameSettings(
                        x.getBool("always-refresh-banner"),
                        x.getList("show-banner-screens", screensParser).ToImmutableArray(),
                        x.getList("show-no-ads-screens", screensParser).ToImmutableArray(),
                        x.getList("show-offerwall-screens", screensParser).ToImmutableArray(),
                        x.getBool("start-screen.more-games-enabled"),
                        x.getBool("start-screen.rate-us-enabled")));

            // The two unsigned counts are passed to InitGameSettings positionally, in the order
            // shown.
            init = defaultGame.getSubConfig("init").mapVal(
                    x => new InitGameSettings(
                        x.getUInt("lorvarel-config-at-nth-level-load"),
                        x.getUInt("lorvarel-ads-at-nth-level-load")
                    )
                );
            
        }

       
        public override string ToString() {
            return $"GameConfig[{nameof(rateUs)}: {rateUs}{nameof(playButtonPosNew)}: {playButtonPosNew}{nameof(general)}: {general}]";
        }
    }
   
    
    /// <summary>
    /// Adds only a version constant of 1; both constructors forward unchanged to GameConfigBase,
    /// one for parsing an IConfig and one for prebuilt values.
    /// </summary>
    public class PonyGameConfig : GameConfigBase {
        public const uint version = 1;
        
        public PonyGameConfig(IConfig rootConfig) : base(rootConfig) { }

        public PonyGameConfig(
            RateUsData rateUs, PlayButtonPosNew playButtonPosNew, GeneralGameSettings general, InitGameSettings init) 
            : base(
            rateUs, playButtonPosNew, general, init) {}
    }

    /// <summary>
    /// Prices here are int, unlike the uint prices in CarBoxLottery and WorldBuyScreen, so negative
    /// values can be stored; screensToShowBuyBox lists ScreensEnum values.
    /// </summary>
    public struct CoinCurrencySettings {
        public readonly int lotteryBoxPrice;
        public readonly int lotteryAdditionalCarPrice;
        public readonly int worldCoinPrice;
        public readonly ImmutableArray<ScreensEnum> screensToShowBuyBox;

        public CoinCurrencySettings(int lotteryBoxPrice, int lotteryAdditionalCarPrice, int worldCoinPrice, ImmutableArray<ScreensEnum> screensToShowBuyBox) {
            this.lotteryBoxPrice = lotteryBoxPrice;
            this.lotteryAdditionalCarPrice = lotteryAdditionalCarPrice;
            this.worldCoinPrice = worldCoinPrice;
            this.screensToShowBuyBox = screensToShowBuyBox;
        }

        public override string ToString() =>
            $"{GetType().Name}[" +
            $"{nameof(lotteryBoxPrice)}: {lotteryBoxPrice}, " +
            $"{nameof(lotteryAdditionalCarPrice)}: {lotteryAdditionalCarPrice}, " +
            $"{nameof(worldCoinPrice)}: {worldCoinPrice}, " +
            $"{nameof(screensToShowBuyBox)}: {screensToShowBuyBox}, " +
            $"]";
    }
    
    public struct PlayButtonPosNew {
        public readonly float right;
        public readonly float top;
        public readonly float scale;

        public PlayButtonPosNew(float right, float top, float scale) {
            this.right = right;
            this.top = top;
            this.scale = scale;
        }

        public override string ToString() {
            return $"{GetType().Name}[{nameof(right)}: {right}, {nameof(top)}: {top}, {nameof(scale)}: {scale}, ]";
        }
    }
}
