using System.IO;
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace com.beltelor.CalroRa.Filesystem {
  public struct PathStr {
    public readonly string path;

    public PathStr(string path) { this.path = path; }

    public static implicit operator string(PathStr p) => p.path;
    public override string ToString() => path;
  }

  // Files under the engine's persistent data directory.
  public static class PersistentDataCache {
    // None if no persistent path is available.
    public static Option<PathStr> fullPath(string fileName) {
      var dir = Application.persistentDataPath;
      return string.IsNullOrEmpty(dir) ? F.none<PathStr>() : F.some(new PathStr(Path.Combine(dir, fileName)));
    }

    public static Try<Unit> storeString(PathStr path, string data) => F.doTry(() => {
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      File.WriteAllText(path, data);
      return F.unit;
    });

    // None if the file does not exist.
    public static Option<Try<string>> readString(PathStr path) =>
      File.Exists(path) ? F.some(F.doTry(() => File.ReadAllText(path))) : F.none<Try<string>>();
  }
}
