using com.beltelor.CalroRa.Reactive;

namespace Assets.Code {
  public static class Settings {
    /// <summary>
    /// True for tilt controls, false for on-screen buttons.
    /// </summary>
    public static readonly IRxRef<bool> accelerometerControls = new RxRef<bool>(false);
  }
}
