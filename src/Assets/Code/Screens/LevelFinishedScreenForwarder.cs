/*
 * Forwarder for the world's level finished screen. It relays the screen's interstitial and
 * incentivized ad requests through its own subjects and copies its incentive availability flag
 * down into the current screen. refresh hands the level result straight to the current screen, and
 * the forwarder is kept out of navigation history.
 */
using Assets.Code.Models;
using Assets.Code.Currency;
using Assets.Code.Levels.Instance;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using Assets.Code.Screens.Factories;
using com.beltelor.CalroRa.Concurrent;
using UnityEngine;
using Assets.Code.Screens.Forwarded;

namespace Assets.Code.Screens {
  public class LevelFinishedScreenForwarder : ScreenForwarder<LevelFinishedScreenBase> {
    protected Subject<Unit> _showInterstitial = new Subject<Unit>();
    /// <summary>
    /// Set from outside; each value it emits is copied into the screen that initScreen last wired.
    /// </summary>
    public IRxRef<bool> availableIncentive = new RxRef<bool>(false);
    ISubscription incentiveSubscription;

    protected Subject<Promise<Option<Future<bool>>>> _showIncentivized = 
      new Subject<Promise<Option<Future<bool>>>>();

    public IObservable<Unit> showInterstitial => _showInterstitial;
    public IObservable<Promise<Option<Future<bool>>>> showIncentivized => _showIncentivized;

    public override bool recordInHistory => false;

    protected override LevelFinishedScreenBase getScreen(WorldModel world) =>
      world.binding.finishScreenPrefab;

    protected override void initScreen() {
      currentScreen.showInterstitial.subscribe(_showInterstitial.push);
      currentScreen.showIncentivized.subscribe(_showIncentivized.push);
      // Drops the earlier screen's flag subscription first, so only the newest screen receives
      // availability changes.
      incentiveSubscription?.unsubscribe();
      incentiveSubscription = availableIncentive.subscribe((bool value) => {
        currentScreen.availableIncentive.value = value;
      });
    }

    protected override string screenName => "Level Finished";

    public void refresh(
      LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult,
      Option<GlobalCurrency> currencyManager
    ) {
      // Passes every argument unchanged to the screen currently held by the forwarder.
      currentScreen.refresh(levelId, data, advancedResult, currencyManager);
    }
  }
}
