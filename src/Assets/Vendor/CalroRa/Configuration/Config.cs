/*
 * Reads JSON configuration into plain dictionaries, lists and scalars, then serves typed values by
 * dot path. parseJson converts the whole document once and wraps the root object in a JsonConfig;
 * sub configs share the same nested dictionaries and only add a scope used in error paths. Every
 * typed getter walks the path, applies an Option parser to the node and throws ConfigLookupError
 * with the full path when the key is missing or the parser gives None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using com.beltelor.CalroRa.Functional;

namespace com.beltelor.CalroRa.Configuration {
  // Keys are dot paths under this config: "start-screen.rate-us-enabled". Every getter throws a
  // ConfigLookupError on a missing key or a wrong type.
  public interface IConfig {
    IConfig getSubConfig(string key);
    IList<IConfig> getSubConfigList(string key);
    string getString(string key);
    int getInt(string key);
    uint getUInt(string key);
    float getFloat(string key);
    bool getBool(string key);
    IList<A> getList<A>(string key, Config.Parser<A> parser);
  }

  public static class Config {
    // node: a raw JSON value (string, long, double, bool, Dictionary<string, object>, List<object> or null).
    public delegate Option<A> Parser<A>(object node);

    public static Option<string> stringParser(object node) => node is string s ? F.some(s) : F.none<string>();

    // Left holds the parse error.
    public static Either<string, IConfig> parseJson(string json) {
      try {
        using (var doc = JsonDocument.Parse(json)) {
          // A valid document whose root is an array, number or string gives Left, not an empty
          // config.
          return convert(doc.RootElement) is Dictionary<string, object> root
            ? Either<string, IConfig>.Right(new JsonConfig(root, ""))
            : Either<string, IConfig>.Left($"config root is not an object: {doc.RootElement.ValueKind}");
        }
      }
      // ArgumentException: an object gives one key twice.
      catch (Exception e) when (e is JsonException || e is ArgumentException) { return Either<string, IConfig>.Left(e.Message); }
    }

    static object convert(JsonElement e) {
      switch (e.ValueKind) {
        case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => convert(p.Value));
        case JsonValueKind.Array: return e.EnumerateArray().Select(convert).ToList();
        case JsonValueKind.String: return e.GetString();
        // Whole numbers that fit in a long stay long and others become double, so getInt and
        // getUInt accept only long nodes.
        case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object) l : e.GetDouble();
        case JsonValueKind.True: return true;
        case JsonValueKind.False: return false;
        // JSON null becomes null, which describe prints as "null" in errors.
        default: return null;
      }
    }
  }

  public class ConfigLookupError : Exception {
    public readonly string path;
    public ConfigLookupError(string path, string message) : base($"Config lookup error at '{path}': {message}") { this.path = path; }
  }

  public class JsonConfig : IConfig {
    readonly Dictionary<string, object> root;
    public readonly string scope;

    public JsonConfig(Dictionary<string, object> root, string scope) {
      this.root = root;
      this.scope = scope;
    }

    /// <summary>
    /// With scope "levels[2]" and key "name" the reported path is "levels[2].name"; the root scope
    /// gives the bare key.
    /// </summary>
    string path(string key) => scope == "" ? key : $"{scope}.{key}";

    object get(string key) {
      object node = root;
      // Each dot segment must land in an object: for "a.b" where "a" holds a string, lookup fails
      // with "key not found".
      foreach (var part in key.Split('.')) {
        var dict = node as Dictionary<string, object>;
        if (dict == null || !dict.TryGetValue(part, out node)) throw new ConfigLookupError(path(key), "key not found");
      }
      return node;
    }

    A get<A>(string key, string expected, Fn<object, Option<A>> parse) {
      var node = get(key);
      // An Option yields its value once when present, so this returns it; None falls through to
      // the throw.
      foreach (var a in parse(node)) return a;
      throw new ConfigLookupError(path(key), $"expected {expected}, got {describe(node)}");
    }

    static string describe(object node) => node == null ? "null" : $"{node.GetType().Name} {node}";

    public IConfig getSubConfig(string key) =>
      get(key, "an object", n => F.opt(n as Dictionary<string, object>).map(d => (IConfig) new JsonConfig(d, path(key))));

    /// <summary>
    /// Each element gets a scope with its index, such as "levels[0]"; a non-object element makes
    /// getList throw.
    /// </summary>
    public IList<IConfig> getSubConfigList(string key) =>
      getList(key, n => F.opt(n as Dictionary<string, object>)).Select((d, i) => (IConfig) new JsonConfig(d, $"{path(key)}[{i}]")).ToList();

    public string getString(string key) => get(key, "a string", Config.stringParser);
    public bool getBool(string key) => get(key, "a bool", n => n is bool b ? F.some(b) : F.none<bool>());
    /// <summary>
    /// 3000000000 fails here but passes getUInt; -1 passes here but fails getUInt.
    /// </summary>
    public int getInt(string key) => get(key, "an int", n => n is long l && l >= int.MinValue && l <= int.MaxValue ? F.some((int) l) : F.none<int>());
    public uint getUInt(string key) => get(key, "a uint", n => n is long l && l >= 0 && l <= uint.MaxValue ? F.some((uint) l) : F.none<uint>());
    /// <summary>
    /// Accepts both long and double nodes and narrows them to float.
    /// </summary>
    public float getFloat(string key) =>
      get(key, "a number", n => n is long l ? F.some((float) l) : n is double d ? F.some((float) d) : F.none<float>());

    // Every element must parse, or the whole read fails.
    public IList<A> getList<A>(string key, Config.Parser<A> parser) {
      var list = get(key, "a list", n => F.opt(n as List<object>));
      var result = new List<A>(list.Count);
      for (var i = 0; i < list.Count; i++) {
        foreach (var a in parser(list[i])) result.Add(a);
        // result only grows when the parser gives a value, so Count still equal to i means element
        // i failed: for ["a", 5] with stringParser, i=1 leaves Count at 1 and throws at "key[1]".
        if (result.Count == i) throw new ConfigLookupError($"{path(key)}[{i}]", $"can't parse {describe(list[i])}");
      }
      return result;
    }

    public override string ToString() => $"Config({(scope == "" ? "root" : scope)})";
  }

  // A config read that failed, tied to the config it was read from.
  public class ReadError {
    public readonly IConfig config;
    public readonly Exception exception;

    public ReadError(IConfig config, Exception exception) {
      this.config = config;
      this.exception = exception;
    }

    public override string ToString() => $"ReadError[{config}: {exception.Message}]";
  }
}
