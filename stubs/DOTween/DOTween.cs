// Stand-in for DOTween (DG.Tweening): no tweening, only the play direction recorded on each DOTweenAnimation.
using UnityEngine;

namespace DG.Tweening {
  public class DOTweenAnimation : MonoBehaviour {
    public string id = "";
    // null until played, then "forward" or "backwards".
    public string lastDirection { get; internal set; }
  }

  public static class DOTween {
    public static int PlayForward(object targetOrId) => play(targetOrId, "forward");
    public static int PlayBackwards(object targetOrId) => play(targetOrId, "backwards");

    static int play(object id, string direction) {
      var n = 0;
      foreach (var g in GameObject.all.ToArray())
        if (!g.destroyed && g.inScene)
          foreach (var c in g.comps)
            if (c is DOTweenAnimation a && Equals(a.id, id)) { a.lastDirection = direction; n++; }
      return n;
    }
  }
}
