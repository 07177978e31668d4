/*
 * String helpers to trim, wrap in Option and round-trip Base64, plus collection helpers that
 * return Option instead of throwing on a missing element, and dictionary adds that return the
 * dictionary for chaining.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.beltelor.CalroRa.Functional;

namespace com.beltelor.CalroRa.Extensions {
  public static class StringExts {
    /// <summary>
    /// Keeps the start: trimTo("hello", 3) gives "hel".
    /// </summary>
    public static string trimTo(this string s, int maxLen) => s.Length <= maxLen ? s : s.Substring(0, maxLen);
    public static Option<string> nonEmptyOpt(this string s) => string.IsNullOrEmpty(s) ? F.none<string>() : F.some(s);
    /// <summary>
    /// Encodes the UTF-8 bytes, so fromBase64 decodes it back to the same text.
    /// </summary>
    public static string toBase64(this string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

    // Malformed input gives "" instead of throwing, so callers see it as bad data.
    public static string fromBase64(this string s) {
      try { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
      catch (FormatException) { return ""; }
    }
  }

  public static class CollectionExts {
    /// <summary>
    /// One generator shared by every call to random.
    /// </summary>
    static readonly Random rng = new Random();

    public static string mkString<A>(this IEnumerable<A> e, string separator, string start = null, string end = null) =>
      (start ?? "") + string.Join(separator, e) + (end ?? "");

    public static string asString(this IEnumerable e, bool newlines = true, bool fullClasses = false) {
      var items = e.Cast<object>().Select(o => fullClasses && o != null ? $"{o.GetType().FullName}({o})" : $"{o}").ToList();
      // For [1, 2], newlines gives "[\n  1,\n  2\n]" and otherwise "[1, 2]".
      return newlines ? $"[\n  {string.Join(",\n  ", items)}\n]" : $"[{string.Join(", ", items)}]";
    }

    public static Option<A> find<A>(this IEnumerable<A> e, Fn<A, bool> p) {
      foreach (var a in e) if (p(a)) return F.some(a);
      return F.none<A>();
    }

    /// <summary>
    /// A negative index or one at or past Count gives None: index 3 on three items is None.
    /// </summary>
    public static Option<A> get<A>(this IList<A> list, int index) =>
      index >= 0 && index < list.Count ? F.some(list[index]) : F.none<A>();

    public static Option<A> random<A>(this IList<A> list) =>
      list.Count == 0 ? F.none<A>() : F.some(list[rng.Next(list.Count)]);

    public static IDictionary<K, V> addAnd<K, V>(this IDictionary<K, V> d, K key, V value) {
      // Add throws on a duplicate key.
      d.Add(key, value);
      return d;
    }

    // Adds only when the value is present.
    public static IDictionary<K, V> addOptAnd<K, V>(this IDictionary<K, V> d, K key, Option<V> value) {
      foreach (var v in value) d.Add(key, v);
      return d;
    }

    /// <summary>
    /// Applies f to a value inside a call chain.
    /// </summary>
    public static B mapVal<A, B>(this A a, Fn<A, B> f) => f(a);
  }
}
