namespace Assets.Code.Screens.enums {
  public enum ScreensEnum {
    Start, CarSelect, LevelSelect, WorldSelect, WorldUnlock, NoAds, Play, LevelFinished, ParentalGate, Settings, Lottery,
    Currency
  }
}
