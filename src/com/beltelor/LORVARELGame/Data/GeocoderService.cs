/*
 * Defines the geocoding service's parsed result, an IP, a country code and an optional zip code
 * compared by value, and WithUrl, which pairs any value with the URL it came from. toGeocodeResult
 * converts a service result into a GeocodeResult tagged with the Service source, wrapping the
 * optional zip in a Future.
 */
using System;
using com.beltelor.GoogleAnalytics;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Data.Analytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;

namespace com.beltelor.LORVARELGame.Data {
  public struct GeocoderServiceResult : IEquatable<GeocoderServiceResult> {
    public readonly string ip;
    public readonly string countryCode;
    public readonly Option<string> zipCode;

    public bool Equals(GeocoderServiceResult other) {
      return string.Equals(ip, other.ip) 
        && string.Equals(countryCode, other.countryCode) 
        && zipCode.Equals(other.zipCode);
    }

    public override bool Equals(object obj) {
      if (obj == null) return false;

      return obj is GeocoderServiceResult && Equals((GeocoderServiceResult) obj);
    }

    public override int GetHashCode() {
      unchecked {
        // unchecked lets the 397 multiplies wrap on overflow; fields are folded in a fixed order,
        // so swapping ip and countryCode changes the hash.
        var hash = ip.GetHashCode();
        hash = (hash * 397) ^ countryCode.GetHashCode();
        hash = (hash * 397) ^ zipCode.GetHashCode();
        return hash;
      }
    }

    public static bool operator ==(GeocoderServiceResult left, GeocoderServiceResult right) {
      return left.Equals(right);
    }

    public static bool operator !=(GeocoderServiceResult left, GeocoderServiceResult right) {
      return !left.Equals(right);
    }

    public GeocoderServiceResult(string ip, string countryCode, Option<string> zipCode) {
      this.ip = ip;
      this.countryCode = countryCode;
      this.zipCode = zipCode;
    }

    public GeocodeResult toGeocodeResult => 
      new GeocodeResult(
        GeocodeResult.Source.Service, 
        countryCode,
        zipCode.toFuture()
      );

    public override string ToString() =>
      $"{nameof(GeocoderServiceResult)}[" +
      $"{nameof(ip)}={ip}, " +
      $"{nameof(countryCode)}={countryCode}, " +
      $"{nameof(zipCode)}={zipCode}]";
  }

  public static class WithUrl {
    /// <summary>
    /// The static helper lets the compiler infer A from the argument, e.g. WithUrl.a(result, url)
    /// instead of new WithUrl&lt;GeocoderServiceResult&gt;(result, url).
    /// </summary>
    public static WithUrl<A> a<A>(A value, string url) => new WithUrl<A>(value, url);
  }

  public struct WithUrl<A> {
    public readonly A value;
    public readonly string url;

    public WithUrl(A value, string url) {
      this.value = value;
      this.url = url;
    }

    public override string ToString() => $"{nameof(WithUrl)}[{nameof(url)}={url}, {value}]";
  }
}
