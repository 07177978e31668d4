/*
 * Covers the geocoder against a local HTTP listener. It checks the parsed address, country and
 * zip, and the error it gives for bad content, an HTTP error, or no answer in time. The helper
 * drives engine frames until the request's future completes, so timeouts are measured in game
 * time.
 */
using System;
using System.Net;
using System.Threading;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Functional;
using com.beltelor.LORVARELGame.Data;
using com.beltelor.LORVARELGame.Services;
using Xunit;

public class GeocodingTests : GameTest {
  // Answers each request with its decoded query as the body; no query is a 404, "?slow" gets no answer.
  static HttpListener serve(out string url) => Services.serve(r => r.Url.Query == "?slow" ? null
    : (r.Url.Query == "" ? 404 : 200, Uri.UnescapeDataString(r.Url.Query.TrimStart('?'))), out url);

  /// <summary>
  /// Steps up to 2000 frames of 0.1 s, sleeping 10 ms each so the listener thread can answer, and
  /// stops as soon as the future completes.
  /// </summary>
  static Either<GeocodingError, GeocoderServiceResult> geocode(string url, float timeout = 100) {
    var f = Geocoder.geocode(url, Duration.fromSeconds(timeout));
    for (var i = 0; !f.isCompleted && i < 2000; i++) { UnityStandIn.Engine.frame(0.1f); Thread.Sleep(10); }
    return f.value.fold(default, e => e);
  }

  [Fact]
  public void geocodeReadsTheIpCountryAndZipFromTheService() {
    using var server = serve(out var url);
    var r = geocode(url + "?" + Uri.EscapeDataString("\"1.2.3.4\",\"US\",\"CA\",\"Beverly Hills\",\"34\",\"-118\",\"90210\"")).rightValue.fold(default, x => x);
    // The address and zip come from the first and seventh fields, and the country code is
    // lowercased.
    Assert.Equal(new GeocoderServiceResult("1.2.3.4", "us", F.some("90210")), r);
    var g = r.toGeocodeResult;
    Assert.Equal("us", g.countryCode);
    Assert.Equal(F.some("90210"), g.zipCode.value);
    // A zip of only a space counts as no zip.
    var blank = geocode(url + "?" + Uri.EscapeDataString("\"1.2.3.4\",\"GB\",\"\",\"\",\"\",\"\",\" \"")).rightValue.fold(default, x => x);
    Assert.Equal(new GeocoderServiceResult("1.2.3.4", "gb", F.none<string>()), blank);
    // With no zip, the result's zip future never completes.
    Assert.False(blank.toGeocodeResult.zipCode.isCompleted);
  }

  [Fact]
  public void badContentAnHttpErrorAndNoAnswerInTimeAreTheirErrors() {
    // One line has "host" where the address goes, and the other has six fields instead of seven.
    // Both are rejected with the source and the text.
    foreach (var text in new[] { "\"host\",\"US\",\"\",\"\",\"\",\"\",\"90210\"", "\"1.2.3.4\",\"US\",\"\",\"\",\"\",\"\"" })
      Assert.Equal(new GeocodingInvalidContent("u", text), Geocoder.parseResponse("u", text).leftOrThrow);
    using var server = serve(out var url);
    // A request with no query gets a 404, which shows up as a web error carrying the URL.
    Assert.Equal(url, ((GeocodingWWWError) geocode(url).leftOrThrow).url);
    var start = UnityEngine.Time.time;
    Assert.Equal(url + "?slow", ((GeocodingExpired) geocode(url + "?slow", 1).leftOrThrow).url);
    // The slow request expires after the 1 s timeout, give or take 0.15 s of game time.
    Assert.Equal(start + 1, UnityEngine.Time.time, 0.15);
  }
}
