/*
 * Defines Google Analytics hit values and how game events reach a client. An event implements
 * IConvertableToGAEvent, IConvertableToGATimings or both. submit asks it for its hit or timings
 * and hands each one to the IGAClient. GAEvent and GATiming only hold readonly fields and print
 * them.
 */
using System.Collections.Generic;
using com.beltelor.LORVARELGame.Analytics;

namespace com.beltelor.GoogleAnalytics {
  // A GA event hit; a null action or label is left out of the hit.
  public class GAEvent {
    public readonly string category, action, label;

    public GAEvent(string category, string action, string label) {
      this.category = category;
      this.action = action;
      this.label = label;
    }

    /// <summary>
    /// A null part is dropped from the text: category "ui", a null action and label "x" print as
    /// GAEvent[ui, label: x].
    /// </summary>
    public override string ToString() =>
      $"GAEvent[{category}{(action == null ? "" : $", action: {action}")}{(label == null ? "" : $", label: {label}")}]";
  }

  public class GATiming {
    public readonly string category, variable;
    public readonly int timeMs;

    public GATiming(string category, string variable, int timeMs) {
      this.category = category;
      this.variable = variable;
      this.timeMs = timeMs;
    }

    public override string ToString() => $"GATiming[{category}, {variable}: {timeMs}ms]";
  }

  /// <summary>
  /// Has no members of its own; submit sends nothing for an object that implements only this
  /// interface.
  /// </summary>
  public interface IConvertableToGA : IAnalyticsEvent { }

  public interface IConvertableToGAEvent : IConvertableToGA {
    GAEvent toGA();
  }

  public interface IConvertableToGATimings : IConvertableToGA {
    IEnumerable<GATiming> toGA();
  }

  public interface IGAClient {
    void @event(GAEvent data);
    void timing(GATiming data);
  }

  public static class GAExts {
    // Sends the event and/or the timings, whichever the object converts to.
    public static void submit(this IConvertableToGA data, IGAClient client) {
      // The two checks are independent, so an object implementing both interfaces sends its event
      // first, then each timing in order.
      if (data is IConvertableToGAEvent e) client.@event(e.toGA());
      if (data is IConvertableToGATimings t) foreach (var timing in t.toGA()) client.timing(timing);
    }
  }
}
