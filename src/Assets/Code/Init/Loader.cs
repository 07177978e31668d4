/*
 * Boots the game from a config and defines two analytics events, one for batch code redemption and
 * one for restoring. Start is a dependency chain: the config must parse before analytics and
 * FKRsGameConfig are built. The game config must exist before the currency reads its box price,
 * and the selected world must exist before screens are inited with it. Each event class renders
 * itself both as a Google Analytics event and as Firebase parameters, and success or error depends
 * on whether failure holds a message.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Assets.Code.Configuration;
using Assets.Code.Currency;
using Assets.Code.Models;
using Assets.Code.Screens.Events;
using com.beltelor.LORVARELGame.Configuration;
using com.beltelor.CalroRa.Logger;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Android;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace Assets.Code.Init
{
    /// <summary>
    /// The first behaviour the engine starts. It reads the config, builds the analytics, the coins,
    /// the worlds and the screen event stream, inits every screen and enables the first.
    /// </summary>
    public class Loader : MonoBehaviour
    {
        public const string defaultConfigResource = "default-config";
        public Screens.Screen[] screens;
        public WorldBinding[] worlds;
        public GlobalCurrency currency;

        public readonly GAClientStandIn gaClient = new GAClientStandIn();
        public readonly FirebaseAnalyticsStandIn firebaseClient = new FirebaseAnalyticsStandIn();
        public FKRsGameConfig gameConfig { get; private set; }
        public LORVARELAnalytics analytics { get; private set; }
        public ImmutableArray<WorldModel> worldModels { get; private set; }
        public IRxRef<WorldModel> selectedWorld { get; private set; }
        public readonly Subject<ScreenEvent> screenEvents = new Subject<ScreenEvent>();

        void Start() {
            // A config fetched earlier and cached for this config version wins over the shipped one.
            var cached = LORVARELCache.pathFor(new CfgVer(FKRsGameConfig.version))
                .flatMap(path => LORVARELCache.read(path, Log.@default));
            // fold takes the bundled default-config text when no cache was found, and the cached
            // json otherwise.
            var json = cached.fold(Resources.Load<TextAsset>(defaultConfigResource).text, c => c.json);
            // A parse error throws FormatException, so Start stops here and no screen is inited or
            // enabled.
            var root = com.beltelor.CalroRa.Configuration.Config.parseJson(json).fold(e => throw new System.FormatException(e), c => c);
            var whitelists = root.getSubConfig("analytics");
            // Both whitelists become string sets read from the analytics section, and the real
            // analytics is wrapped in LoaderAnalytics.
            analytics = new LoaderAnalytics(new LORVARELAnalyticsReal(gaClient, firebaseClient, new LORVARELAnalyticsSettings(
                whitelists.getList("ga-whitelist", com.beltelor.CalroRa.Configuration.Config.stringParser).ToImmutableHashSet(),
                whitelists.getList("firebase-whitelist", com.beltelor.CalroRa.Configuration.Config.stringParser).ToImmutableHashSet()
            )));
            // Reports true when the cached config was used and false for the bundled one.
            analytics.report(new AE_Loader_InitCfg_LORVARELGame(!cached.isEmpty));
            gameConfig = new FKRsGameConfig(root);
            currency.init(gameConfig);
            worldModels = worlds.Select(w => new WorldModel(w)).ToImmutableArray();
            // Indexing [0] needs at least one entry in worlds, and every screen then shares this
            // one reference.
            selectedWorld = new RxRef<WorldModel>(worldModels[0]);
            foreach (var screen in screens) screen.init(selectedWorld, screenEvents, analytics, gameConfig);
            // Only the first screen is enabled, after every screen has its dependencies, so
            // screens must not be empty.
            screens[0].enable();
        }
    }

    public class AE_BatchRedeem : IConvertableToGAEvent, IFirebaseEvent
    {
        public string eventName => "batch_redeem";

        public readonly string code;
        public readonly Option<string> failure;

        public AE_BatchRedeem(
            string code,
            Option<string> failure
        ) {
            this.code = code;
            this.failure = failure;
        }

        /// <summary>
        /// With no failure, the GA label is success and the value is the code. With a failure, the
        /// label is error and the value is the message cut to 500.
        /// </summary>
        public GAEvent toGA() => new GAEvent(
            eventName, failure.fold("success", "error"),
            failure.fold(code, a => a.trimTo(500))
        );

        /// <summary>
        /// code is always sent, while failure is added only when present, trimmed with
        /// FirebaseEvent.Trim.Left.
        /// </summary>
        public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
            FirebaseEvent.createEmptyParams()
            .addAnd("code", code.firebaseParam())
            .addOptAnd("failure", failure.map(f => f.firebaseParam(FirebaseEvent.Trim.Left)));
    }

    public class AE_BatchRestore : IConvertableToGAEvent, IFirebaseEvent
    {
        public string eventName => "batch_restore";

        public readonly Option<string> failure;

        public AE_BatchRestore(Option<string> failure) {
            this.failure = failure;
        }

        /// <summary>
        /// Uses the same success or error label as redeem, but with no failure the value is null.
        /// </summary>
        public GAEvent toGA() => new GAEvent(
            eventName, failure.fold("success", "error"),
            failure.fold(null as string, a => a.trimTo(500))
        );

        public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
            FirebaseEvent.createEmptyParams()
            .addOptAnd("failure", failure.map(f => f.firebaseParam(FirebaseEvent.Trim.Left)));
    }
}
