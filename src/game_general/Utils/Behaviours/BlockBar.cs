/*
 * Builds one child GameObject per block under this object and turns clicks on them into numbers.
 * Each block's uiClick pushes its one-based index into the click subject. Setting maxActions
 * rebuilds every block and reapplies activeActions. Setting activeActions rescales the blocks so
 * the first ones get highlightScale.
 */
using System.Collections.Generic;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace game_general.Utils.Behaviours {
  /// <summary>
  /// A bar of maxActions numbered blocks. The first activeActions blocks are highlighted, and a
  /// click on a block emits its one-based number.
  /// </summary>
  public class BlockBar : MonoBehaviour {
    public float highlightScale = 1.2f;
    readonly Subject<int> _click = new Subject<int>();
    public IObservable<int> click => _click;
    readonly List<GameObject> blocks = new List<GameObject>();
    int _activeActions;

    public uint maxActions {
      get { return (uint) blocks.Count; }
      set {
        // Unity defers Destroy until the end of the frame, so old blocks can linger briefly, but
        // they leave the list at once.
        foreach (var b in blocks) Destroy(b);
        blocks.Clear();
        for (var n = 1; n <= value; n++) {
          var block = new GameObject(n.ToString());
          block.transform.SetParent(transform, false);
          // A for-loop variable is shared across iterations, so this per-block copy keeps each
          // handler's own number rather than the final value.
          var number = n;
          block.uiClick().subscribe(_ => _click.push(number));
          blocks.Add(block);
        }
        // New blocks start at scale one, so the stored count is applied again. With maxActions 3
        // and activeActions 5, all three blocks are highlighted.
        activeActions = _activeActions;
      }
    }

    public int activeActions {
      get { return _activeActions; }
      set {
        _activeActions = value;
        for (var i = 0; i < blocks.Count; i++) {
          // A count of 0 or less leaves every block at scale one.
          var s = i < value ? highlightScale : 1;
          blocks[i].transform.localScale = new Vector3(s, s, s);
        }
      }
    }
  }
}
