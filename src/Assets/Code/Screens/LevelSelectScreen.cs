using Assets.Code.Models;
using Assets.Code.Screens.Forwarded;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Reactive;

namespace Assets.Code.Screens {
  /// <summary>
  /// Lists a world's levels; a click on a level button starts that level.
  /// </summary>
  public class LevelSelectScreen : ForwardedScreen {
    readonly Subject<LevelId> _levelStart = new Subject<LevelId>();
    public IObservable<LevelId> levelStart => _levelStart;

    protected override void init() {
      foreach (var button in GetComponentsInChildren<LevelButton>(true)) {
        var levelId = button.levelId;
        button.gameObject.uiClick().subscribe(_ => _levelStart.push(levelId));
      }
    }
  }
}
