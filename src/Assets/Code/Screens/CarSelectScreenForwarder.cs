/*
 * Forwarder that resolves the world binding's car select screen prefab and relays that screen's
 * car clicks into its own carClick stream, under the name Car Select.
 */
using Assets.Code.Screens.Factories;
using com.beltelor.CalroRa.Reactive;
using Assets.Code.Models;

namespace Assets.Code.Screens {
  public class CarSelectScreenForwarder : ScreenForwarder<CarSelectScreenBase> {
    readonly Subject<CarsSkinModel> _carClick = new Subject<CarsSkinModel>();
    public Observable<CarsSkinModel> carClick => _carClick;

    protected override CarSelectScreenBase getScreen(WorldModel world) =>
      world.binding.carSelectScreenPrefab;

    protected override void initScreen() {
      currentScreen.carClick.subscribe(_carClick.push);
    }

    protected override string screenName => "Car Select";
  }
}
