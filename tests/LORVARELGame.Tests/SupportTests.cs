/*
 * Covers helpers: the blocking wait for a result computed on another thread, a one-element tuple's
 * equality and ordering, and the fake Batch support. A small executor runs work on a new thread
 * after a delay and reports the result or error through callbacks.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Assets.Code;
using Assets.Vendor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.LORVARELGame;
using Xunit;

public class SupportTests : GameTest {
  class OnThread<A> : OtherThreadExecutor<A> {
    readonly int delayMs;
    readonly Func<A> work;
    public OnThread(int delayMs, Func<A> work) { this.delayMs = delayMs; this.work = work; }

    /// <summary>
    /// Each call starts its own thread; an exception from the work goes to onError instead of
    /// escaping the thread.
    /// </summary>
    public void execute(Action<A> onSuccess, Action<Exception> onError) => new Thread(() => {
      Thread.Sleep(delayMs);
      try { onSuccess(work()); } catch (Exception e) { onError(e); }
    }).Start();
  }

  [Fact]
  public void syncOtherThreadOpWaitsForTheOtherThreadsAnswerButNotPastItsTimeout() {
    var caller = Thread.CurrentThread;
    // The result comes back through the other thread, and the work saw a thread other than the
    // caller.
    Assert.Equal("other", new SyncOtherThreadOp<string>(new OnThread<string>(50, () => Thread.CurrentThread == caller ? "caller" : "other")).execute());
    // The error thrown on the other thread is rethrown to the caller, with its message kept.
    Assert.Equal("no", Assert.Throws<InvalidOperationException>(() => new SyncOtherThreadOp<int>(new OnThread<int>(0, () => throw new InvalidOperationException("no"))).execute()).Message);
    var clock = Stopwatch.StartNew();
    // The work takes 1000 ms but the timeout is 50 ms, so the call gives up and returns the
    // default 0.
    Assert.Equal(0, new SyncOtherThreadOp<int>(new OnThread<int>(1000, () => 42), 50).execute());
    Assert.InRange(clock.ElapsedMilliseconds, 50, 900);
  }

  [Fact]
  public void aOneElementTupleComparesByValueAndGrowsIntoPairs() {
    // a2 is built as a separate string so that equality is by value.
    Tpl<string> a = new Tpl<string>("a"), a2 = new Tpl<string>(new string('a', 1)), b = new Tpl<string>("b");
    Assert.True(a == a2 && a != b && a.Equals((object) a2) && !a.Equals((object) "a") && !(a == b) && !(a != a2));
    Assert.Equal(a.GetHashCode(), a2.GetHashCode());
    Assert.True(a < b && b > a && a <= a2 && a >= a2 && !(b < a) && !(a > b) && !(b <= a) && !(a >= b));
    Assert.Equal(new[] { a, b }, new[] { b, a }.OrderBy(t => t));
    // Add appends the new value, giving ("a", 1); unshift puts it first.
    Assert.Equal(new Tpl<string, int>("a", 1), a.add(1));
    Assert.Equal(new Tpl<int, string>(1, "a"), a.unshift(1));
    Assert.Equal("(a)", a.ToString());
  }

  [Fact]
  public void theBatchSupportIsAFakeThatOnlyLogsARedeemedCode() {
    // The only log line expected is the fake's warning naming the code.
    BatchSupport.init(new BatchCfg("android-key", "ios-key", BatchCfg.SetupCallbacks.empty)).redeemCode("GIFT");
    Assert.Equal(new[] { "Warning: [WARN] FakeBatchOps: redeemCode(GIFT)" }, logs);
    Assert.True(BatchGameSupport.instance.createBatchCfg(default, new RxRef<bool>(false), null, null).isEmpty);
  }
}
