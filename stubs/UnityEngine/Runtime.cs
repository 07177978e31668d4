// Stand-in for UnityEngine Time, Application, Debug, PlayerPrefs, Resources, TextAsset and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
  // Set by UnityStandIn.Engine.
  public static class Time {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    /// <summary>
    /// Unity lets scripts set fixedDeltaTime; here the setter is internal, so only the stub
    /// assembly can change it.
    /// </summary>
    public static float fixedDeltaTime { get; internal set; } = 0.02f;
  }

  public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

  public static class Application {
    public delegate void LogCallback(string condition, string stackTrace, LogType type);
    public static event LogCallback logMessageReceived;
    internal static void raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

    internal static string dataPath;
    internal static bool editor;
    public static bool isEditor => editor;
    public static string persistentDataPath {
      get {
        // Unity builds this path from the company and product names; here it is dataPath when set,
        // else a fixed folder under local application data.
        var p = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LORVARELGame");
        Directory.CreateDirectory(p);
        return p;
      }
    }
  }

  public static class Debug {
    public static void Log(object message) => log(message, LogType.Log);
    public static void LogWarning(object message) => log(message, LogType.Warning);
    public static void LogError(object message) => log(message, LogType.Error);
    public static void LogException(Exception exception) {
      Console.Error.WriteLine(exception);
      Application.raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
    }
    static void log(object message, LogType type) {
      var s = message?.ToString() ?? "Null";
      (type == LogType.Log ? Console.Out : Console.Error).WriteLine(s);
      Application.raise(s, "", type);
    }
  }

  // Kept in memory, written by Save() to PlayerPrefs.json under persistentDataPath, read on first use.
  public static class PlayerPrefs {
    internal static Dictionary<string, object> cache;
    static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

    static Dictionary<string, object> data {
      get {
        if (cache != null) return cache;
        cache = new Dictionary<string, object>();
        if (File.Exists(file))
          foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
            cache[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object) p.Value.GetString();
        return cache;
      }
    }

    public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) => data[key] = value;
    public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetString(string key, string value) => data[key] = value;
    /// <summary>
    /// Unity also writes the prefs to disk when the application quits; this stub writes only when
    /// Save is called.
    /// </summary>
    public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(data));
  }

  public class TextAsset : Object {
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
  }

  public static class Resources {
    // Reads AppContext.BaseDirectory/Resources/<path>.<any extension>.
    public static T Load<T>(string path) where T : Object {
      var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      var dir = Path.GetDirectoryName(full);
      // Any requested type that TextAsset cannot be assigned to gives null here, where Unity would
      // load the matching asset.
      if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return null;
      var f = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault(x => !x.EndsWith(".meta"));
      return f == null ? null : (T) (Object) new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(full) };
    }
  }

  // A real HTTP GET started in the constructor; the result is published when done.
  public class WWW {
    static readonly HttpClient client = new HttpClient();
    volatile bool done;
    string _text = "", _error;

    public WWW(string url) {
      this.url = url;
      Task.Run(fetch);
    }

    async Task fetch() {
      try {
        using (var resp = await client.GetAsync(url)) {
          _text = await resp.Content.ReadAsStringAsync();
          if ((int) resp.StatusCode >= 400) _error = (int) resp.StatusCode + " " + resp.ReasonPhrase;
        }
      } catch (Exception e) {
        _error = e.Message;
      }
      done = true;
    }

    public string url { get; }
    public bool isDone => done;
    public string text => done ? _text : "";
    public string error => done ? _error : null;
  }
}
