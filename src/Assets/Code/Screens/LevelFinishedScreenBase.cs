using Assets.Code.Currency;
using Assets.Code.Levels.Instance;
using Assets.Code.Models;
using Assets.Code.Screens.Forwarded;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;

namespace Assets.Code.Screens {
  public abstract class LevelFinishedScreenBase : ForwardedScreen {
    protected readonly Subject<Unit> _showInterstitial = new Subject<Unit>();
    protected readonly Subject<Promise<Option<Future<bool>>>> _showIncentivized =
      new Subject<Promise<Option<Future<bool>>>>();
    public IObservable<Unit> showInterstitial => _showInterstitial;
    public IObservable<Promise<Option<Future<bool>>>> showIncentivized => _showIncentivized;
    public readonly IRxRef<bool> availableIncentive = new RxRef<bool>(false);

    public abstract void refresh(
      LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult,
      Option<GlobalCurrency> currencyManager
    );
  }
}
