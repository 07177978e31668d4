/*
 * Holds one value of one of three types: each constructor sets whichOne and fills only the
 * matching field, and fold calls just the function for that tag. Equality and hashing compare the
 * tag first, then the held value read out as object through held.
 */
using System;
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Functional {
  // Holds exactly one of three values.
  public struct OneOf<A, B, C> : IEquatable<OneOf<A, B, C>> {
    public enum Choice : byte { A, B, C }

    public readonly Choice whichOne;
    readonly A a;
    readonly B b;
    readonly C c;

    public OneOf(A a) : this() { whichOne = Choice.A; this.a = a; }
    public OneOf(B b) : this() { whichOne = Choice.B; this.b = b; }
    public OneOf(C c) : this() { whichOne = Choice.C; this.c = c; }

    public X fold<X>(Fn<A, X> onA, Fn<B, X> onB, Fn<C, X> onC) =>
      whichOne == Choice.A ? onA(a) : whichOne == Choice.B ? onB(b) : onC(c);

    /// <summary>
    /// Sends every branch through fold so the stored value comes out as object. A
    /// default-constructed OneOf has tag A and default a.
    /// </summary>
    object held => fold<object>(x => x, x => x, x => x);

    /// <summary>
    /// The tag is compared before the value, so OneOf&lt;int,int,int&gt; holding 1 as A is not
    /// equal to 1 held as B.
    /// </summary>
    public bool Equals(OneOf<A, B, C> o) => whichOne == o.whichOne && object.Equals(held, o.held);
    public override bool Equals(object o) => o is OneOf<A, B, C> && Equals((OneOf<A, B, C>) o);
    /// <summary>
    /// The multiply binds before the XOR. A null value hashes as 0, leaving only the tag term: tag
    /// B with null gives 1 * 397 = 397.
    /// </summary>
    public override int GetHashCode() => (int) whichOne * 397 ^ (held?.GetHashCode() ?? 0);
    public override string ToString() => $"{held}";
  }
}
