/*
 * Base for all screens. init receives the selected world, event sink, analytics and config,
 * derives a readable name and its ScreensEnum value from the class name, and then calls the
 * subclass's parameterless init hook. enable and disable toggle the GameObject, and
 * recordInHistory tells a caller switching screens whether this one is remembered.
 */
using Assets.Code.Screens.enums;
using Assets.Code.Screens.Events;
using Assets.Code.Screens.Factories;
using Assets.Code.Init;
using Assets.Code.Models;
using Assets.Code.Configuration;
using com.beltelor.LORVARELGame.Analytics;
using UnityEngine;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using DG.Tweening;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Logger;
using System.Text.RegularExpressions;

namespace Assets.Code.Screens {
  public abstract class Screen : MonoBehaviour {
    protected IRxVal<WorldModel> selectedWorld;
    protected IObserver<ScreenEvent> eventStream;
    protected LORVARELAnalytics analytics;
    protected GameConfigBase gameConfig;
    public Option<ScreensEnum> ScreenType;
    public string baseScreenName { get; protected set; }
    protected string nameSuffix = string.Empty;

    /// <summary>
    /// Appends nameSuffix only when it is set, so base "Car Select" with suffix "Locked" gives "Car
    /// Select Locked".
    /// </summary>
    public string analyticsScreenName {
      get {
        var name = baseScreenName;
        if (nameSuffix != string.Empty) name += " " + nameSuffix;
        return name;
      }
    }

    public virtual bool useBackground => true;

    public virtual bool recordInHistory => true;

    /// <summary>
    /// Activates first, so tick runs with the object already active.
    /// </summary>
    public virtual void enable() {
      gameObject.SetActive(true);
      tick();
    }

    public virtual void disable() {
      gameObject.SetActive(false);
    }

    public virtual void tick() { }

    protected virtual void init() { }

    /// <summary>
    /// Hides this screen and returns recordInHistory to the caller; newScreen is not used here.
    /// </summary>
    public virtual bool disable(Screen newScreen) {
      disable();
      return recordInHistory;
    }

    public void init(
      IRxVal<WorldModel> selectedWorld,
      IObserver<ScreenEvent> eventStream,
      LORVARELAnalytics analytics,
      GameConfigBase gameConfig
    ) {
      // Example: "AdvancedLevelInfoScreen" loses "Screen" and becomes "AdvancedLevelInfo", and the
      // regex puts a space at each lower-to-upper step, giving "Advanced Level Info". Every
      // "Screen" in the name is removed, and runs of capitals stay joined.
      var className = GetType().Name.Replace("Screen", "");
      baseScreenName = Regex.Replace(className, "([a-z])([A-Z])", "$1 $2");
      ScreenType = ScreenEnum2.getEnumFromScreenName(baseScreenName);

      this.analytics = analytics;
      this.selectedWorld = selectedWorld;
      this.eventStream = eventStream;
      this.gameConfig = gameConfig;
      // Runs last, so the subclass hook already sees the injected fields.
      init();
    }

    /// <summary>
    /// Returns false by default, so the base screen does not handle back itself.
    /// </summary>
    public virtual bool handleBack() { return false; }
  }
}
