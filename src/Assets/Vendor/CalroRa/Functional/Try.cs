/*
 * Wraps either a result or an exception. success stores the value with a null exception, and
 * failure stores default(A) with the exception. isSuccess is read off the exception alone, and
 * toEither and voidFold branch on it.
 */
using System;

namespace com.beltelor.CalroRa.Functional {
  // The outcome of running code that may throw: a value or the exception it threw.
  public struct Try<A> {
    readonly A value;
    public readonly Exception exception;

    Try(A value, Exception exception) {
      this.value = value;
      this.exception = exception;
    }

    public static Try<A> success(A value) => new Try<A>(value, null);
    public static Try<A> failure(Exception e) => new Try<A>(default(A), e);

    /// <summary>
    /// default(Try&lt;A&gt;) also has a null exception, so it reads as a success holding
    /// default(A).
    /// </summary>
    public bool isSuccess => exception == null;
    public Either<Exception, A> toEither => isSuccess ? Either<Exception, A>.Right(value) : Either<Exception, A>.Left(exception);

    public void voidFold(Act<A> onSuccess, Act<Exception> onError) {
      if (isSuccess) onSuccess(value); else onError(exception);
    }

    public override string ToString() => isSuccess ? $"Success({value})" : $"Error({exception})";
  }
}
