namespace Assets.Code.Screens {
  /// <summary>
  /// The screen a level is played on. Once built it starts the selected world's game plugins with
  /// its car.
  /// </summary>
  public class PlayScreen : Screen {
    public BaseCar car;

    protected override void init() {
      var world = selectedWorld.value.binding;
      foreach (var plugin in world.gamePlugins) plugin.init(world, this, car);
    }
  }
}
