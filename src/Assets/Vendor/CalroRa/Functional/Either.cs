/*
 * Holds one of two values, with isRight telling which; the other field is left at its default.
 * fold, the map methods and flatMapRight act on one side and pass the other through unchanged, and
 * equality and hashing look only at the active side.
 */
using System;
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Functional {
  // Left is the failure side by convention.
  public struct Either<L, R> : IEquatable<Either<L, R>> {
    public readonly bool isRight;
    readonly L left;
    readonly R right;

    Either(bool isRight, L left, R right) {
      this.isRight = isRight;
      this.left = left;
      this.right = right;
    }

    public static Either<L, R> Left(L l) => new Either<L, R>(false, l, default(R));
    public static Either<L, R> Right(R r) => new Either<L, R>(true, default(L), r);

    public Option<L> leftValue => isRight ? Option<L>.None : new Option<L>(left);
    public Option<R> rightValue => isRight ? new Option<R>(right) : Option<R>.None;
    public L leftOrThrow => isRight ? throw new InvalidOperationException($"leftOrThrow on {this}") : left;

    public X fold<X>(Fn<L, X> onLeft, Fn<R, X> onRight) => isRight ? onRight(right) : onLeft(left);
    public Either<L2, R> mapLeft<L2>(Fn<L, L2> f) => isRight ? Either<L2, R>.Right(right) : Either<L2, R>.Left(f(left));
    public Either<L, R2> mapRight<R2>(Fn<R, R2> f) => isRight ? Either<L, R2>.Right(f(right)) : Either<L, R2>.Left(left);
    /// <summary>
    /// Unlike mapRight, f returns an Either, so a Right can turn into a Left.
    /// </summary>
    public Either<L, R2> flatMapRight<R2>(Fn<R, Either<L, R2>> f) => isRight ? f(right) : Either<L, R2>.Left(left);

    /// <summary>
    /// The sides must match first, so Left(1) and Right(1) are not equal even when L and R are the
    /// same type.
    /// </summary>
    public bool Equals(Either<L, R> o) =>
      isRight == o.isRight && (isRight ? EqualityComparer<R>.Default.Equals(right, o.right) : EqualityComparer<L>.Default.Equals(left, o.left));
    public override bool Equals(object o) => o is Either<L, R> && Equals((Either<L, R>) o);
    /// <summary>
    /// The +1 keeps the sides apart for Either&lt;int, int&gt;: Left(2) hashes to 62 and Right(2)
    /// to 63.
    /// </summary>
    public override int GetHashCode() =>
      isRight ? EqualityComparer<R>.Default.GetHashCode(right) * 31 + 1 : EqualityComparer<L>.Default.GetHashCode(left) * 31;
    public static bool operator ==(Either<L, R> a, Either<L, R> b) => a.Equals(b);
    public static bool operator !=(Either<L, R> a, Either<L, R> b) => !a.Equals(b);
    public override string ToString() => isRight ? $"Right({right})" : $"Left({left})";
  }

  public static class EitherExts {
    // L1 : L lets an outer Left of a subtype widen into the inner Left type.
    public static Either<L, R> flatten<L1, L, R>(this Either<L1, Either<L, R>> e) where L1 : L =>
      e.fold(l1 => Either<L, R>.Left(l1), inner => inner);
  }
}
