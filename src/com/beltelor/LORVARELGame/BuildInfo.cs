namespace com.beltelor.LORVARELGame {
  /// <summary>
  /// Generated per product at build time.
  /// </summary>
  public static class GeneratedBuildInfo {
    public const string productShortName = "lorvarel";
  }

  public static class Platform {
    /// <summary>
    /// The name of the platform this build is for.
    /// </summary>
    public const string subname = "android";
  }
}
