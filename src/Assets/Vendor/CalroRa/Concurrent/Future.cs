using System.Collections.Generic;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;

namespace com.beltelor.CalroRa.Concurrent {
  // A value that arrives later; it completes at most once.
  public class Future<A> {
    bool done;
    A result;
    List<Act<A>> listeners = new List<Act<A>>();

    internal Future() { }

    public bool isCompleted => done;
    public Option<A> value => done ? F.some(result) : F.none<A>();

    internal void complete(A a) {
      if (done) throw new System.InvalidOperationException($"{this} is already completed, can't complete with {a}");
      done = true;
      result = a;
      var ls = listeners;
      listeners = null;
      foreach (var f in ls) f(a);
    }

    // Runs f on completion, or at once if already completed.
    public void onComplete(Act<A> f) {
      if (done) f(result); else listeners.Add(f);
    }

    public Future<B> map<B>(Fn<A, B> f) {
      var p = new Promise<B>();
      onComplete(a => p.complete(f(a)));
      return p.future;
    }

    public static Future<A> successful(A a) {
      var f = new Future<A>();
      f.complete(a);
      return f;
    }

    public static Future<A> unfulfilled => new Future<A>();

    public override string ToString() => $"Future({value})";
  }

  // The writable side of a Future.
  public class Promise<A> {
    public readonly Future<A> future = new Future<A>();
    public void complete(A a) => future.complete(a);
  }

  public static class FutureExts {
    // Right(a) if the source completes within the duration, otherwise Left(onTimeout()); a later result is ignored.
    public static Future<Either<E, A>> timeout<A, E>(this Future<A> f, Duration timeout, Fn<E> onTimeout) {
      var p = new Promise<Either<E, A>>();
      f.onComplete(a => { if (!p.future.isCompleted) p.complete(Either<E, A>.Right(a)); });
      ASync.WithDelay(timeout, () => { if (!p.future.isCompleted) p.complete(Either<E, A>.Left(onTimeout())); });
      return p.future;
    }

    // Completes with the next event (an IRxVal gives its current value at once).
    public static Future<A> toFuture<A>(this IObservable<A> o) {
      var p = new Promise<A>();
      ISubscription sub = null;
      sub = o.subscribe(a => {
        if (p.future.isCompleted) return;
        p.complete(a);
        sub?.unsubscribe();
      });
      if (p.future.isCompleted) sub.unsubscribe();
      return p.future;
    }

    // None gives a future that never completes.
    public static Future<A> toFuture<A>(this Option<A> o) => o.fold(Future<A>.unfulfilled, Future<A>.successful);
  }
}
