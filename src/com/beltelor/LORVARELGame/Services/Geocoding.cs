/*
 * Fetches a geocoding URL and parses the plain-text reply into a GeocoderServiceResult. geocode
 * maps a transport failure to GeocodingWWWError, an unparseable reply to GeocodingInvalidContent,
 * and a reply not received within the timeout to GeocodingExpired, all as one Future of an Either.
 * parseResponse does no I/O and can be called on its own with a URL and reply text.
 */
using System;
using System.Text.RegularExpressions;
using com.beltelor.LORVARELGame.Data;
using com.beltelor.CalroRa;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;

namespace com.beltelor.LORVARELGame.Services {
  public abstract class GeocodingError {}

  public class GeocodingWWWError : GeocodingError {
    public readonly WWWError error;
    public string url => error.www.url;

    public GeocodingWWWError(WWWError error) { this.error = error; }

    public override string ToString() {
      return $"{nameof(GeocodingWWWError)}[{nameof(url)}: {url}, {nameof(error)}: {error}]";
    }
  }

  public class GeocodingExpired : GeocodingError {
    public string url { get; }
    public readonly Duration timeout;
    
    public GeocodingExpired(string url, Duration timeout) {
      this.url = url;
      this.timeout = timeout;
    }

    public override string ToString() {
      return $"{nameof(GeocodingExpired)}[{url}, {timeout}]";
    }
  }

  public class GeocodingInvalidContent : GeocodingError, IEquatable<GeocodingInvalidContent> {
    public string url { get; }
    public readonly string text;

    public GeocodingInvalidContent(string url, string text) {
      this.url = url;
      this.text = text;
    }

    public bool Equals(GeocodingInvalidContent other) {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return string.Equals(text, other.text) && string.Equals(url, other.url);
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // Requires the exact runtime type, so a subclass instance never equals a base instance.
      return obj.GetType() == GetType() && Equals((GeocodingInvalidContent)obj);
    }

    public override int GetHashCode() {
      unchecked {
        return ((text != null ? text.GetHashCode() : 0) * 397) ^ (url != null ? url.GetHashCode() : 0);
      }
    }

    public static bool operator ==(GeocodingInvalidContent left, GeocodingInvalidContent right) {
      return Equals(left, right);
    }

    public static bool operator !=(GeocodingInvalidContent left, GeocodingInvalidContent right) {
      return !Equals(left, right);
    }

    public override string ToString() {
      return $"{nameof(GeocodingInvalidContent)}[{nameof(url)}: {url}, {nameof(text)}: {text}]";
    }
  }

  public static class Geocoder {
    public static readonly Regex ipAddr = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");

    public static Future<Either<GeocodingError, GeocoderServiceResult>> geocode(
      string geocodingUrl, Duration geocodingTimeout
    ) {
      return ASync.wwwFuture(new UnityEngine.WWW(geocodingUrl))
        .map(
          wwwE => wwwE.fold(
            err => Either<GeocodingError, GeocoderServiceResult>.Left(new GeocodingWWWError(err)),
            www => parseResponse(geocodingUrl, www.text).mapLeft(a => (GeocodingError) a)
          )
        )
        .timeout(geocodingTimeout, () => new GeocodingExpired(geocodingUrl, geocodingTimeout))
        .map(e => e.flatten());
    }

    public static Either<GeocodingInvalidContent, GeocoderServiceResult> parseResponse(
      string url, string text
    ) {
      // Quotes are stripped before splitting, so a comma inside quotes still splits the field.
      var parts = text.Replace("\"", "").Split(',');
      foreach (var ip in parts.get(0).filter(ipAddr.IsMatch))
      foreach (var countryCode in parts.get(1))
      foreach (var zipCode in parts.get(6)) {
        // The zip is trimmed and becomes None when empty, so a blank seventh field still yields a
        // result.
        return Either<GeocodingInvalidContent, GeocoderServiceResult>.Right(
          new GeocoderServiceResult(
            ip,
            countryCode.ToLower(),
            zipCode.Trim().nonEmptyOpt()
          )
        );
      }
      
      return Either<GeocodingInvalidContent, GeocoderServiceResult>.Left(new GeocodingInvalidContent(url, text));
    }
  }
}
