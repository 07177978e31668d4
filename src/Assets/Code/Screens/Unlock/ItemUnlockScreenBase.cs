using System.Linq;
using UnityEngine;

namespace Assets.Code.Screens.Unlock {
  /// <summary>
  /// A screen that offers ways to unlock an item, one button each.
  /// </summary>
  public class ItemUnlockScreen : Screen {
    public GameObject[] buttons;

    /// <summary>
    /// True while any of the buttons is active itself.
    /// </summary>
    public virtual bool hasActiveButtons => buttons.Any(b => b.activeSelf);
  }
}
