/*
 * Holds a span of time as whole milliseconds; fromSeconds rounds, so 0.0016 s becomes 2 ms and
 * reads back as 0.002 s.
 */
namespace com.beltelor.CalroRa.Data {
  public struct Duration {
    public readonly int millis;

    public Duration(int millis) { this.millis = millis; }

    public static Duration fromSeconds(float seconds) => new Duration((int) System.Math.Round(seconds * 1000));

    public float seconds => millis / 1000f;

    // The only implicit conversion: to seconds.
    public static implicit operator float(Duration d) => d.seconds;

    public override string ToString() => $"{seconds}s";
  }
}
