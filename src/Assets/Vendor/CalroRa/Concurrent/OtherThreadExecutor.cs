using System;

namespace Assets.Vendor.CalroRa.Concurrent {
  /// <summary>
  /// Runs work on another thread and calls exactly one of the callbacks with its outcome.
  /// </summary>
  public interface OtherThreadExecutor<A> {
    void execute(Action<A> onSuccess, Action<Exception> onError);
  }
}
