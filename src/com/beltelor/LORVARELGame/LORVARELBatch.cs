/*
 * Holds Batch setup settings, per-platform API keys and callbacks around start, and provides init,
 * which returns the shared FakeBatchOps instance. FakeBatchOps implements BatchOps by logging each
 * redeemCode call as a warning and doing nothing else.
 */
using com.beltelor.CalroRa.Android.Bindings.Batch;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;

namespace com.beltelor.LORVARELGame {
  public struct BatchCfg {
    public readonly string androidApiKey, iosApiKey;
    public readonly SetupCallbacks setupCallbacks;

    public BatchCfg(
      string androidApiKey, string iosApiKey, SetupCallbacks setupCallbacks
    ) {
      this.androidApiKey = androidApiKey;
      this.iosApiKey = iosApiKey;
      this.setupCallbacks = setupCallbacks;
    }

    public override string ToString() {
      return $"Batch[{nameof(androidApiKey)}: {androidApiKey}, " +
             $"{nameof(iosApiKey)}: {iosApiKey}, " +
             $"{nameof(setupCallbacks)}: {setupCallbacks}]";
    }

    public struct SetupCallbacks {
      /// <summary>
      /// Both callbacks ignore their argument and do nothing, for setups that need no hooks.
      /// </summary>
      public static readonly SetupCallbacks empty =
        new SetupCallbacks(_ => {}, _ => {});

      public Act<Unit> beforeStart, afterStart;

      public SetupCallbacks(Act<Unit> beforeStart, Act<Unit> afterStart) {
        this.beforeStart = beforeStart;
        this.afterStart = afterStart;
      }
    }
  }

  public static class BatchSupport {
    public static BatchOps init(BatchCfg config) {
      return FakeBatchOps.instance;
    }
  }

  internal class FakeBatchOps : BatchOps { 
    public static readonly FakeBatchOps instance = new FakeBatchOps();
    
    /// <summary>
    /// The private constructor keeps the static instance the only one.
    /// </summary>
    private FakeBatchOps() {}

    public void redeemCode(string code) {
      if (Log.isWarn) Log.warn($"{nameof(FakeBatchOps)}: {nameof(redeemCode)}({code})");
    }
  }
}
