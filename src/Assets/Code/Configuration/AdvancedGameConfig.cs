/*
 * Holds a config variant that adds fuel settings on top of the base game config, built either from
 * ready-made parts or from a parsed config tree. The tree constructor lets the base read its own
 * sections first, then reads the game section's advanced subsection into an AdvancedSettings.
 */
using Assets.Code.Config;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Extensions;

namespace Assets.Code.Configuration
{
    public class AdvancedGameConfig : GameConfigBase
    {
        public const uint version = 1;

        public readonly AdvancedSettings advancedSettings;

        public AdvancedGameConfig(
            RateUsData rateUs,
            PlayButtonPosNew playButtonPosNew,
            GeneralGameSettings general,
            InitGameSettings init,
            AdvancedSettings advancedSettings
        ) :
            base(rateUs, playButtonPosNew, general, init) {
            this.advancedSettings = advancedSettings;
        }

        public AdvancedGameConfig(IConfig rootConfig) : base(rootConfig) {
            var game = rootConfig.getSubConfig("game");
            // The keys are read as max-fuel, fuel-wait-seconds and free-refills, in the same order
            // as the AdvancedSettings constructor's parameters, so reordering either side swaps
            // values.
            advancedSettings = game.getSubConfig("advanced").mapVal(cfg =>
                new AdvancedSettings(
                    cfg.getInt("max-fuel"),
                    cfg.getInt("fuel-wait-seconds"),
                    cfg.getBool("free-refills")
                )
            );
        }

        public override string ToString() => "GameConfig[" +
                                               $"{nameof(advancedSettings)}: {advancedSettings}" +
                                               $"{nameof(rateUs)}: {rateUs}" +
                                               $"{nameof(playButtonPosNew)}: {playButtonPosNew}" +
                                               $"{nameof(general)}: {general}" +
                                               "]";
    }
}
