using UnityEngine;

namespace game_general.Utils.Behaviours {
  /// <summary>
  /// Shrinks the object while it is pressed.
  /// </summary>
  public class UIDownScale : MonoBehaviour {
    public float downScale = 0.9f;

    public void pointerDown() { transform.localScale = new Vector3(downScale, downScale, downScale); }
    public void pointerUp() { transform.localScale = new Vector3(1, 1, 1); }
  }
}
