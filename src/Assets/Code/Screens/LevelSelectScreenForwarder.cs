/*
 * Forwarder that resolves the world binding's level select screen prefab and relays that screen's
 * levelStart events outward as levelClick, under the screen name Level Select.
 */
using Assets.Code.Screens.Forwarded;
using com.beltelor.CalroRa.Reactive;
using Assets.Code.Models;
using Assets.Code.Screens.Factories;

namespace Assets.Code.Screens {
  public class LevelSelectScreenForwarder : ScreenForwarder<LevelSelectScreen> {
    readonly Subject<LevelId> _levelClick = new Subject<LevelId>();
    public Observable<LevelId> levelClick => _levelClick;

    protected override LevelSelectScreen getScreen(WorldModel world) => 
      world.binding.levelSelectScreenPrefab;

    protected override void initScreen() {
      currentScreen.levelStart.subscribe(_levelClick.push);
    }

    protected override string screenName => "Level Select";
  }
}
