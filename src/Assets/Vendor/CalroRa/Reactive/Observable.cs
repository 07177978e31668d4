using System.Collections.Generic;

namespace com.beltelor.CalroRa.Reactive {
  public interface ISubscription {
    void unsubscribe();
  }

  public interface IObservable<out A> {
    ISubscription subscribe(Act<A> onEvent);
  }

  public interface IObserver<in A> {
    void push(A a);
  }

  // Keeps the subscribers and delivers each event synchronously, in subscription order.
  public class Observable<A> : IObservable<A> {
    class Sub : ISubscription {
      public Act<A> onEvent;
      public Observable<A> owner;

      public void unsubscribe() {
        if (onEvent == null) return;
        onEvent = null;
        owner.subs.Remove(this);
      }
    }

    readonly List<Sub> subs = new List<Sub>();

    public virtual ISubscription subscribe(Act<A> onEvent) {
      var sub = new Sub { onEvent = onEvent, owner = this };
      subs.Add(sub);
      return sub;
    }

    protected void submit(A a) {
      foreach (var sub in subs.ToArray()) sub.onEvent?.Invoke(a);
    }
  }

  public class Subject<A> : Observable<A>, IObserver<A> {
    public void push(A a) => submit(a);
  }

  // An observable whose subscribe is a function, for the operators below.
  class ObservableFn<A> : IObservable<A> {
    readonly Fn<Act<A>, ISubscription> subscribeFn;
    public ObservableFn(Fn<Act<A>, ISubscription> subscribeFn) { this.subscribeFn = subscribeFn; }
    public ISubscription subscribe(Act<A> onEvent) => subscribeFn(onEvent);
  }

  public static class ObservableOps {
    public static IObservable<A> filter<A>(this IObservable<A> o, Fn<A, bool> p) =>
      new ObservableFn<A>(f => o.subscribe(a => { if (p(a)) f(a); }));

    // Throttle-first on engine time: passes an event only if `seconds` have passed since the last one it passed.
    public static IObservable<A> onceEvery<A>(this IObservable<A> o, float seconds) =>
      new ObservableFn<A>(f => {
        var last = float.NegativeInfinity;
        return o.subscribe(a => {
          var now = UnityEngine.Time.time;
          if (now - last < seconds) return;
          last = now;
          f(a);
        });
      });
  }
}
