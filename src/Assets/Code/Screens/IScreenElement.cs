using Assets.Code.Models;

namespace Assets.Code.Screens {
  /// <summary>
  /// A part of a forwarded screen that is given the world when the screen is inited.
  /// </summary>
  public interface IScreenElement {
    void init(WorldModel world);
  }

  /// <summary>
  /// A part of a forwarded screen that the forwarder ticks.
  /// </summary>
  public interface IScreenElementTick {
    void tick();
  }
}
