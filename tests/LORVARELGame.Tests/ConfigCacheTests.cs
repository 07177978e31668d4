/*
 * Writes fetched configs to a per-version file in the persistent data folder, reads them back, and
 * erases a file that can't be read. The loader picks up a stored config on start and reports that
 * it had one. The helpers unwrap the cache's optional results: an empty path, or null for a failed
 * read.
 */
using System;
using System.IO;
using Assets.Code.Configuration;
using com.beltelor.CalroRa.Filesystem;
using com.beltelor.CalroRa.Logger;
using com.beltelor.LORVARELGame.Configuration;
using UnityEngine;
using Xunit;

public class ConfigCacheTests : GameTest {
  static PathStr path(uint v) => LORVARELCache.pathFor(new CfgVer(v)).fold(new PathStr(""), p => p);
  static ConfigJsonWithSource read(PathStr p) => LORVARELCache.read(p, Log.@default).fold(null, c => c);
  /// <summary>
  /// The first address is kept as the fetch source and the second as the report address, which the
  /// read-back checks by its host.
  /// </summary>
  static ConfigJsonWithSource src(string json) => new ConfigJsonWithSource(new ConfigJsonWithSource.Urls(new Uri("http://f.test/"), new Uri("http://r.test/")), json);

  [Fact]
  public void aStoredConfigIsReadBackAndUsedByTheLoader() {
    var p = path(FKRsGameConfig.version);
    Assert.Equal(Path.Combine(dataDir, "1_lorvarel_android_.json"), p);
    // The lottery box price is changed from 500 to 7 so the test can tell whether the loader used
    // the cached copy or the shipped default.
    var json = Resources.Load<TextAsset>("default-config").text.Replace("\"lottery-box-price\": 500", "\"lottery-box-price\": 7");
    LORVARELCache.store(p, src(json), Log.@default);
    Assert.Contains($"Log: [INFO] Fetched config cached to {p}", logs);
    Assert.Equal("r.test", read(p).urls.reportUrl.Host);
    var loader = startScene().loader;
    // The loader runs after the store, so it should find the file and use its price of 7.
    Assert.Equal(7, loader.gameConfig.coinCurrencySettings.lotteryBoxPrice);
    Assert.Contains(loader.gaClient.received, e => e.ToString() == "GAEvent[loader_init_cfg_tlpgame, label: has-cached]");
  }

  [Fact]
  public void aMissingOrCorruptFileGivesNoneAndACorruptOneIsErased() {
    var p = path(2);
    Assert.Null(read(p));
    // One text is not base64 at all; the other is valid base64 whose bytes are not a stored
    // config. Each must read as none and get its file deleted.
    foreach (var content in new[] { "not base64!", Convert.ToBase64String(new byte[] { 91, 49, 93 }) }) {
      File.WriteAllText(p, content);
      Assert.Null(read(p));
      Assert.False(File.Exists(p));
    }
    Assert.Equal(2, logs.FindAll(l => l.StartsWith($"Log: [INFO] Reading cached config from {p} failed, will erase")).Count);
    // With a plain file at p, a path under p can't be written, so the store only logs a warning
    // and throws nothing.
    File.WriteAllText(p, "");
    LORVARELCache.store(new PathStr(Path.Combine(p, "x")), src("{}"), Log.@default);
    Assert.Contains(logs, l => l.StartsWith("Warning: [WARN] Can't cache fetched config to"));
  }
}
