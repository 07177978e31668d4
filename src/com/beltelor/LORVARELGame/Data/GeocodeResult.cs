/*
 * Holds a geocoding answer: its source (Service is the only one), a country code, and the zip code
 * as a Future<string>; ToString prints all three.
 */
using com.beltelor.CalroRa.Concurrent;

namespace com.beltelor.LORVARELGame.Data {
  public struct GeocodeResult {
    public enum Source { Service }

    public readonly Source source;
    public readonly string countryCode;
    public readonly Future<string> zipCode;

    public GeocodeResult(Source source, string countryCode, Future<string> zipCode) {
      this.source = source;
      this.countryCode = countryCode;
      this.zipCode = zipCode;
    }

    public override string ToString() => $"{nameof(GeocodeResult)}[{source}, {countryCode}, {zipCode}]";
  }
}
