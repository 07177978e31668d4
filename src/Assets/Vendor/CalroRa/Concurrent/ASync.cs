using System.Collections.Generic;
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace com.beltelor.CalroRa.Concurrent {
  // Waits that advance on engine frames, as coroutines do in Unity.
  public static class ASync {
    static ASyncHelper helper;

    // Recreated when destroyed, e.g. by a scene reset.
    static ASyncHelper runner {
      get {
        if (!helper) helper = new GameObject("ASyncHelper").AddComponent<ASyncHelper>();
        return helper;
      }
    }

    public static void WithDelay(float seconds, System.Action action) {
      var at = Time.time + seconds;
      runner.add(() => Time.time >= at, action);
    }

    // The WWW is already running; completes when it is done.
    public static Future<Either<WWWError, WWW>> wwwFuture(WWW www) {
      var p = new Promise<Either<WWWError, WWW>>();
      runner.add(() => www.isDone, () => p.complete(
        string.IsNullOrEmpty(www.error) ? Either<WWWError, WWW>.Right(www) : Either<WWWError, WWW>.Left(new WWWError(www))
      ));
      return p.future;
    }
  }

  // Polls the pending tasks each frame and runs those that are ready.
  public class ASyncHelper : MonoBehaviour {
    readonly List<KeyValuePair<Fn<bool>, System.Action>> tasks = new List<KeyValuePair<Fn<bool>, System.Action>>();

    internal void add(Fn<bool> isReady, System.Action run) => tasks.Add(new KeyValuePair<Fn<bool>, System.Action>(isReady, run));

    void Update() {
      foreach (var t in tasks.ToArray()) {
        if (!t.Key()) continue;
        tasks.Remove(t);
        t.Value();
      }
    }
  }
}
