/*
 * A serializable, immutable pair. Equality and the hash combine both elements through their
 * default comparers, so equal pairs match as keys in hashed collections.
 */
using System.Collections.Generic;

namespace System {
  // Two-element tuple with value equality, beside Tpl<P1>.
  [Serializable] public struct Tpl<P1, P2> : IEquatable<Tpl<P1, P2>> {
    public readonly P1 _1;
    public readonly P2 _2;

    public Tpl(P1 p1, P2 p2) { _1 = p1; _2 = p2; }

    public override string ToString() => $"({_1},{_2})";

    public bool Equals(Tpl<P1, P2> t) =>
      EqualityComparer<P1>.Default.Equals(_1, t._1) && EqualityComparer<P2>.Default.Equals(_2, t._2);
    public override bool Equals(object o) => o is Tpl<P1, P2> && Equals((Tpl<P1, P2>) o);
    /// <summary>
    /// Null elements hash as 0 through the default comparer; for two int zeros the hash is (17 * 29
    /// + 0) * 29 + 0 = 14297.
    /// </summary>
    public override int GetHashCode() => (17 * 29 + EqualityComparer<P1>.Default.GetHashCode(_1)) * 29 + EqualityComparer<P2>.Default.GetHashCode(_2);
  }
}
