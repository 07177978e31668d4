/*
 * Gates output by level and prints to Unity's console. level decides what isDebug, isInfo and
 * isWarn report, and each write method adds a tag prefix before printing. The write methods never
 * check level themselves. DefaultLog exposes the static members through ILog.
 */
namespace com.beltelor.CalroRa.Logger {
  public interface ILog {
    bool isInfo { get; }
    bool isWarn { get; }
    void info(string msg);
    void warn(string msg);
  }

  // Writes through the engine's log; callers check isX before building a message.
  public static class Log {
    public enum Level : byte { Debug, Info, Warn, Error }

    public static Level level = Level.Info;
    public static readonly ILog @default = new DefaultLog();

    /// <summary>
    /// Levels are ordered Debug &lt; Info &lt; Warn &lt; Error. At the default Info, isDebug is
    /// false and isInfo and isWarn are true.
    /// </summary>
    public static bool isDebug => level <= Level.Debug;
    public static bool isInfo => level <= Level.Info;
    public static bool isWarn => level <= Level.Warn;

    // Debug output that release builds keep.
    public static void rdebug(string msg) => UnityEngine.Debug.Log($"[DEBUG] {msg}");
    public static void info(string msg) => UnityEngine.Debug.Log($"[INFO] {msg}");
    public static void warn(string msg) => UnityEngine.Debug.LogWarning($"[WARN] {msg}");

    class DefaultLog : ILog {
      public bool isInfo => Log.isInfo;
      public bool isWarn => Log.isWarn;
      public void info(string msg) => Log.info(msg);
      public void warn(string msg) => Log.warn(msg);
    }
  }
}
