using System.Collections.Immutable;
using com.beltelor.CalroRa.Reactive;

namespace com.beltelor.LORVARELGame.Analytics {
  /// <summary>
  /// An event the game reports; the library's GA and Firebase event interfaces extend it.
  /// </summary>
  public interface IAnalyticsEvent {
    string eventName { get; }
  }

  public interface LORVARELAnalytics {
    void report(IAnalyticsEvent data, bool skipWhitelist = false);
  }

  /// <summary>
  /// The event names each service accepts, matched exactly. An empty set sends nothing.
  /// </summary>
  public class LORVARELAnalyticsSettings {
    public readonly IRxRef<ImmutableHashSet<string>> gaWhitelist, firebaseWhitelist;

    public LORVARELAnalyticsSettings(ImmutableHashSet<string> gaWhitelist, ImmutableHashSet<string> firebaseWhitelist) {
      this.gaWhitelist = new RxRef<ImmutableHashSet<string>>(gaWhitelist);
      this.firebaseWhitelist = new RxRef<ImmutableHashSet<string>>(firebaseWhitelist);
    }
  }
}
