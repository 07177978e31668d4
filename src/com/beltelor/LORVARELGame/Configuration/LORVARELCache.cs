/*
 * Caches fetched configuration as base64 text in persistent data storage, one file per config
 * version, product and platform. store writes the serialized config and logs the outcome; read
 * decodes and deserializes it, erasing the file when any step fails; delete removes a file and
 * only logs if that fails.
 */
using System;
using System.IO;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Filesystem;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.CalroRa.Utilities;
using UnityEngine;

namespace com.beltelor.LORVARELGame.Configuration {
  public class LORVARELCache {
    /// <summary>
    /// E.g. a version value of 5 gives a name like 5_&lt;product&gt;_&lt;platform&gt;_.json; the
    /// Option comes from PersistentDataCache.fullPath.
    /// </summary>
    public static Option<PathStr> pathFor(CfgVer cfgVer) =>
      PersistentDataCache.fullPath(
        $"{cfgVer.value}_{GeneratedBuildInfo.productShortName}_{Platform.subname}_.json"
      );

    public static void store(PathStr cacheFile, ConfigJsonWithSource cfgSrc, ILog log) =>
      PersistentDataCache.storeString(cacheFile, cfgSrc.serialize.toBase64()).voidFold(
        _ => { if (log.isInfo) log.info($"Fetched config cached to {cacheFile}"); },
        e => {
          // Only an IOException whose message lacks "Disk full." gets a warning; every other
          // failure, including non-IO exceptions, is dropped silently.
          var ioe = F.opt(e as IOException);
          // Disk full exception is too noisy, don't even log it.
          if (ioe.exists(_e => !_e.Message.Contains("Disk full."))) {
            if (log.isWarn)
              log.warn($"Can't cache fetched config to {cacheFile}: {e}");
          }
        }
      );
    
    public static Option<ConfigJsonWithSource> read(
      PathStr cacheFile, ILog log
    ) {
      foreach (var config in PersistentDataCache.readString(cacheFile)) {
        var failOrConfig =
          config.toEither
            .mapLeft(e => $"Reading file failed: {e}")
            .mapRight(cachedBase64 => cachedBase64.fromBase64())
            .flatMapRight(
              s => {
                return ConfigJsonWithSource.deserialize(s)
                  .toEither.mapLeft(e => e.ToString());
              }
            );

        // A failed read, base64 decode or deserialize deletes the file so later reads don't hit
        // the same bad data, and rightValue is then None.
        foreach (var e in failOrConfig.leftValue) {
          if (log.isInfo) log.info($"Reading cached config from {cacheFile} failed, will erase. Error was: {e}");
          delete(cacheFile, log);
        }

        return failOrConfig.rightValue;
      }
      // Reached when readString yields nothing.
      return F.none<ConfigJsonWithSource>();
    }

    public static void delete(PathStr cacheFile, ILog log) {
      try { File.Delete(cacheFile); }
      catch (Exception e) {
        if (log.isInfo) log.info($"Deleting corrupt cached config from {cacheFile} failed. Error was: {e}");
      }
    }
  }
}
