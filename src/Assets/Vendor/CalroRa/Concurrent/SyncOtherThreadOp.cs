using System;
using System.Threading;

namespace Assets.Vendor.CalroRa.Concurrent {
  /// <summary>
  /// Little utility for calling serialized thread-safe API from a process in other thread.
  /// Usage:
  /// <code>
  /// var sObj = new SyncOtherThreadOp&lt;ReturnType&gt;(executor);
  /// var val = sObj.execute();
  /// </code>
  /// </summary>
  public class SyncOtherThreadOp<A> {
    private readonly int timeoutMs;
    private readonly OtherThreadExecutor<A> executor;
    private readonly AutoResetEvent evt = new AutoResetEvent(false);
    private Exception completedException;
    private A result;

    /// <summary>
    /// Blocks the calling thread for at most timeoutMs, which defaults to one second.
    /// </summary>
    public SyncOtherThreadOp(OtherThreadExecutor<A> executor, int timeoutMs = 1000) {
      this.executor = executor;
      this.timeoutMs = timeoutMs;
    }

    public A execute() {
      // A late signal, error or result of an earlier call is dropped.
      evt.Reset();
      completedException = null;
      result = default(A);
      // Either callback runs on the executor's thread. It stores its outcome and then wakes the
      // waiter.
      executor.execute(
        a => {
          result = a;
          evt.Set();
        },
        err => {
          completedException = err;
          evt.Set();
        }
      );
      // If the wait times out, execution goes on and returns whatever result holds.
      evt.WaitOne(timeoutMs);
      // An error from the executor is rethrown on the caller's thread.
      if (completedException != null) throw completedException;
      return result;
    }
  }
}
