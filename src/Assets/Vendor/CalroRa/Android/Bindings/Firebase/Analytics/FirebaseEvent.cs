/*
 * Checks an analytics event against Firebase's limits before it can be logged. FirebaseEvent's
 * constructor is private, so the factory `a` is how one is made: it gathers every name, count and
 * length error into a Left, or returns a Right holding a copy of the parameters. String values can
 * be cut to fit with firebaseParam, and long values come from param. IFirebaseAnalytics then takes
 * only events that passed.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.LORVARELGame.Analytics;

namespace com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics {
  public interface IFirebaseEvent : IAnalyticsEvent {
    IDictionary<string, OneOf<string, long, double>> firebaseParams();
  }

  public interface IFirebaseAnalytics {
    void logEvent(FirebaseEvent data);
  }

  // An event that passed Firebase's limits.
  public class FirebaseEvent {
    public enum Trim : byte { None, Left, Right }

    /// <summary>
    /// Names are 1 to 40 chars, at most 25 params per event, and string values at most 100 chars.
    /// </summary>
    public const int MAX_NAME_LENGTH = 40, MAX_PARAMS = 25, MAX_VALUE_LENGTH = 100;
    static readonly Regex validName = new Regex("^[A-Za-z][A-Za-z0-9_]*$");
    static readonly string[] reservedPrefixes = { "firebase_", "google_", "ga_" };

    public readonly string name;
    public readonly IDictionary<string, OneOf<string, long, double>> parameters;

    FirebaseEvent(string name, IDictionary<string, OneOf<string, long, double>> parameters) {
      this.name = name;
      this.parameters = parameters;
    }

    public static IDictionary<string, OneOf<string, long, double>> createEmptyParams() =>
      new Dictionary<string, OneOf<string, long, double>>();

    public static OneOf<string, long, double> param(long value) => new OneOf<string, long, double>(value);

    // Left holds every error found.
    public static Either<ImmutableList<string>, FirebaseEvent> a(string name, IDictionary<string, OneOf<string, long, double>> ps) {
      // Errors come in a fixed order: name errors first, then the param count, then each param's
      // name and value length.
      var errors = nameErrors("event name", name).ToList();
      if (ps.Count > MAX_PARAMS) errors.Add($"event '{name}' has {ps.Count} params, more than {MAX_PARAMS}");
      foreach (var kv in ps) {
        errors.AddRange(nameErrors($"param name of '{name}'", kv.Key));
        // Only string values have a length here; a null string counts as 0, and long or double
        // values never fail this check.
        var length = kv.Value.fold(s => s?.Length ?? 0, _ => 0, _ => 0);
        if (length > MAX_VALUE_LENGTH)
          errors.Add($"param '{kv.Key}' of '{name}' is {length} chars long, more than {MAX_VALUE_LENGTH}");
      }
      // The dictionary is copied, so changes to ps after the check do not reach the event.
      return errors.Count == 0
        ? Either<ImmutableList<string>, FirebaseEvent>.Right(new FirebaseEvent(name, new Dictionary<string, OneOf<string, long, double>>(ps)))
        : Either<ImmutableList<string>, FirebaseEvent>.Left(errors.ToImmutableList());
    }

    static IEnumerable<string> nameErrors(string what, string n) {
      // A null or empty name fails this rule and the pattern rule below, so it yields two errors.
      if (string.IsNullOrEmpty(n) || n.Length > MAX_NAME_LENGTH)
        yield return $"{what} '{n}' must be 1 to {MAX_NAME_LENGTH} chars long";
      if (!validName.IsMatch(n ?? ""))
        yield return $"{what} '{n}' must start with a letter and hold only letters, digits and '_'";
      // "firebase_x" passes the pattern but is rejected here; the check is case-sensitive, so
      // "Firebase_x" passes.
      if (n != null && reservedPrefixes.Any(n.StartsWith))
        yield return $"{what} '{n}' must not start with {string.Join(", ", reservedPrefixes)}";
    }

    public override string ToString() =>
      $"FirebaseEvent[{name}: {string.Join(", ", parameters.Select(kv => $"{kv.Key}={kv.Value}"))}]";
  }

  public static class FirebaseEventExts {
    // A value longer than the limit is cut: Left keeps its end, Right its start; None leaves it for `a` to reject.
    public static OneOf<string, long, double> firebaseParam(this string s, FirebaseEvent.Trim trim = FirebaseEvent.Trim.None) {
      var max = FirebaseEvent.MAX_VALUE_LENGTH;
      // For a 120-char string, Left keeps the last 100 chars (Substring(20)) and Right keeps the
      // first 100.
      if (s.Length > max && trim == FirebaseEvent.Trim.Left) s = s.Substring(s.Length - max);
      else if (s.Length > max && trim == FirebaseEvent.Trim.Right) s = s.Substring(0, max);
      return new OneOf<string, long, double>(s);
    }
  }
}
