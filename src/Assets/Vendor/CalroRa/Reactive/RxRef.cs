using System.Collections.Generic;

namespace com.beltelor.CalroRa.Reactive {
  // subscribe calls back at once with the current value, then on each change.
  public interface IRxVal<out A> : IObservable<A> {
    A value { get; }
  }

  public interface IRxRef<A> : IRxVal<A> {
    new A value { get; set; }
  }

  public class RxRef<A> : Observable<A>, IRxRef<A> {
    A _value;

    public RxRef(A initial) { _value = initial; }

    // Stores before notifying, and notifies only on a change.
    public A value {
      get { return _value; }
      set {
        if (EqualityComparer<A>.Default.Equals(_value, value)) return;
        _value = value;
        submit(value);
      }
    }

    public override ISubscription subscribe(Act<A> onEvent) {
      var sub = base.subscribe(onEvent);
      onEvent(_value);
      return sub;
    }

    public override string ToString() => $"RxRef({_value})";
  }
}
