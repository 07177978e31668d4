using System.Collections.Generic;
using com.beltelor.GoogleAnalytics;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;

namespace Assets.Code.Init {
  /// <summary>
  /// Analytics event for a press of a named UI button.
  /// </summary>
  public class AE_UIButtonClick : IConvertableToGAEvent, IFirebaseEvent {
    public string eventName => "ui_button_click";

    public readonly string buttonName;

    public AE_UIButtonClick(string buttonName) { this.buttonName = buttonName; }

    public GAEvent toGA() => new GAEvent(eventName, buttonName, null);

    public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
      FirebaseEvent.createEmptyParams()
      .addAnd("button_name", buttonName.firebaseParam(FirebaseEvent.Trim.Left));
  }
}
