/*
 * An optional value: isSome records whether the constructor ran, and every combinator checks it
 * before reading value, so None passes through unchanged. GetEnumerator lets an Option be used
 * directly in foreach, yielding zero items or one.
 */
using System;
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Functional {
  public struct Option<A> : IEquatable<Option<A>> {
    /// <summary>
    /// The zero-initialised struct, with isSome false; new Option&lt;A&gt;() and
    /// default(Option&lt;A&gt;) are equal to it.
    /// </summary>
    public static readonly Option<A> None = new Option<A>();

    public readonly bool isSome;
    readonly A value;

    /// <summary>
    /// A null argument still sets isSome, so Some(null) is not None.
    /// </summary>
    public Option(A value) {
      this.value = value;
      isSome = true;
    }

    public bool isEmpty => !isSome;

    /// <summary>
    /// Both arguments are evaluated before the call; only the choice between them depends on
    /// isSome.
    /// </summary>
    public B fold<B>(B ifEmpty, B ifNonEmpty) => isSome ? ifNonEmpty : ifEmpty;
    public B fold<B>(B ifEmpty, Fn<A, B> ifNonEmpty) => isSome ? ifNonEmpty(value) : ifEmpty;
    public Option<B> map<B>(Fn<A, B> f) => isSome ? new Option<B>(f(value)) : Option<B>.None;
    public Option<B> flatMap<B>(Fn<A, Option<B>> f) => isSome ? f(value) : Option<B>.None;
    public Option<A> filter(Fn<A, bool> p) => isSome && p(value) ? this : None;
    public bool exists(Fn<A, bool> p) => isSome && p(value);
    public void each(Act<A> f) { if (isSome) f(value); }
    public IEnumerable<A> asEnum() => isSome ? new[] { value } : Array.Empty<A>();
    public IEnumerator<A> GetEnumerator() => asEnum().GetEnumerator();

    /// <summary>
    /// Two Nones are equal whatever value holds; Some values compare with the default comparer for
    /// A.
    /// </summary>
    public bool Equals(Option<A> o) => isSome == o.isSome && (!isSome || EqualityComparer<A>.Default.Equals(value, o.value));
    public override bool Equals(object o) => o is Option<A> && Equals((Option<A>) o);
    /// <summary>
    /// None hashes to 0, while Some(0) for int gives 0 * 31 + 1 = 1, which keeps it apart from
    /// None.
    /// </summary>
    public override int GetHashCode() => isSome ? EqualityComparer<A>.Default.GetHashCode(value) * 31 + 1 : 0;
    public override string ToString() => isSome ? $"Some({value})" : "None";
  }
}
