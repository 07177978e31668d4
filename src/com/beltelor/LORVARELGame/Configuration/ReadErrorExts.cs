/*
 * Adds tryRead to IConfig: runs the reader and turns any exception it throws into a ReadError
 * naming the config, leaving a successful value on the Right.
 */
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using UnityEngine;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.CalroRa.Utilities;

namespace com.beltelor.LORVARELGame.Configuration {
  public static class ReadErrorExts {
    public static Either<ReadError, A> tryRead<A>(this IConfig config, Fn<A> reader) {
      return F.doTry(reader).toEither.mapLeft(e => new ReadError(config, e));
    }
  }
}
