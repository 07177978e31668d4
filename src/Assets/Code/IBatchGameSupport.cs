using System.Collections.Immutable;
using Assets.Code.Models;
using Assets.Code.Screens.Factories;
using com.beltelor.LORVARELGame;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;

namespace Assets.Code {
  public interface IBatchGameSupport {
    Option<BatchCfg> createBatchCfg(
      ImmutableArray<WorldModel> wModels, IRxRef<bool> batchUnlockedAll, LORVARELAnalytics analytics, DialogFactory dialogFactory
    );
  }
}
