/*
 * Base for car select screens that owns the subject behind carClick, so subclasses can push picks
 * while outside code only observes them.
 */
using Assets.Code.Screens.Forwarded;
using Assets.Code.Models;
using com.beltelor.CalroRa.Reactive;

namespace Assets.Code.Screens {
  public abstract class CarSelectScreenBase : ForwardedScreen {
    protected readonly Subject<CarsSkinModel> _carClick = new Subject<CarsSkinModel>();
    public Observable<CarsSkinModel> carClick => _carClick;
  }
}
