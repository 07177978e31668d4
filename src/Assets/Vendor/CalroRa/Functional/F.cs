using System;

namespace com.beltelor.CalroRa.Functional {
  public struct Unit {
    public override string ToString() => "()";
  }

  public static class F {
    public static Unit unit => new Unit();
    public static Tpl<A, B> t<A, B>(A a, B b) => new Tpl<A, B>(a, b);
    // None for null: used as "is this object an X" after an `as` cast.
    public static Option<A> opt<A>(A a) where A : class => a == null ? Option<A>.None : new Option<A>(a);
    public static Option<A> some<A>(A a) => new Option<A>(a);
    public static Option<A> none<A>() => Option<A>.None;

    public static Try<A> doTry<A>(Fn<A> f) {
      try { return Try<A>.success(f()); }
      catch (Exception e) { return Try<A>.failure(e); }
    }
  }
}
