namespace Assets.Code.Screens.Factories {
  /// <summary>
  /// Builds the game's dialogs; only its type is used here.
  /// </summary>
  public class DialogFactory { }
}
