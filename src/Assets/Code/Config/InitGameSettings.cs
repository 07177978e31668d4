namespace Assets.Code.Config {
  /// <summary>
  /// At which level load the LORVAREL config and the ads are first fetched.
  /// </summary>
  public struct InitGameSettings {
    public readonly uint lorvarelConfigAtNthLevelLoad;
    public readonly uint lorvarelAdsAtNthLevelLoad;

    public InitGameSettings(uint lorvarelConfigAtNthLevelLoad, uint lorvarelAdsAtNthLevelLoad) {
      this.lorvarelConfigAtNthLevelLoad = lorvarelConfigAtNthLevelLoad;
      this.lorvarelAdsAtNthLevelLoad = lorvarelAdsAtNthLevelLoad;
    }

    public override string ToString() =>
      $"{GetType().Name}[{nameof(lorvarelConfigAtNthLevelLoad)}: {lorvarelConfigAtNthLevelLoad}, {nameof(lorvarelAdsAtNthLevelLoad)}: {lorvarelAdsAtNthLevelLoad}, ]";
  }
}
