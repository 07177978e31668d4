namespace Assets.Code.Screens.Events {
  /// <summary>
  /// Something a screen tells the screen event stream.
  /// </summary>
  public abstract class ScreenEvent { }
}
