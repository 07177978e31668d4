using System;
using System.Text.Json;
using com.beltelor.CalroRa.Functional;

namespace com.beltelor.LORVARELGame.Configuration {
  /// <summary>
  /// A fetched config document with the URLs it came from.
  /// </summary>
  public class ConfigJsonWithSource {
    public readonly Urls urls;
    public readonly string json;

    public ConfigJsonWithSource(Urls urls, string json) {
      this.urls = urls;
      this.json = json;
    }

    public string serialize => JsonSerializer.Serialize(new[] { urls.fetchUrl.ToString(), urls.reportUrl.ToString(), json });

    /// <summary>
    /// The inverse of serialize; anything else is a failure.
    /// </summary>
    public static Try<ConfigJsonWithSource> deserialize(string serialized) => F.doTry(() => {
      var parts = JsonSerializer.Deserialize<string[]>(serialized);
      return new ConfigJsonWithSource(new Urls(new Uri(parts[0]), new Uri(parts[1])), parts[2] ?? throw new FormatException("no config json"));
    });

    public struct Urls {
      public readonly Uri fetchUrl, reportUrl;

      public Urls(Uri fetchUrl, Uri reportUrl) {
        this.fetchUrl = fetchUrl;
        this.reportUrl = reportUrl;
      }
    }
  }

  public static class LORVARELConfigFetcher {
    /// <summary>
    /// Why a config could not be fetched.
    /// </summary>
    public class Failure {
      public readonly string message;

      public Failure(string message) { this.message = message; }

      public override string ToString() => $"{nameof(Failure)}[{message}]";
    }
  }

  /// <summary>
  /// The config version; a cache of one version is never read by another.
  /// </summary>
  public struct CfgVer {
    public readonly uint value;

    public CfgVer(uint value) { this.value = value; }
  }
}
