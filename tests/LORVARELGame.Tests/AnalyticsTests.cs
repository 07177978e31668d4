using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Assets.Code.Init;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Functional;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.LORVARELGame.Configuration;
using UnityStandIn;
using Xunit;
using Fail = com.beltelor.LORVARELGame.Configuration.LORVARELConfigFetcher.Failure;
using Fetch = com.beltelor.LORVARELGame.Analytics.AE_Loader_ConfigFetchInBackground;

public class AnalyticsTests : GameTest {
  readonly GAClientStandIn ga = new GAClientStandIn();
  readonly FirebaseAnalyticsStandIn fb = new FirebaseAnalyticsStandIn();

  /// <summary>
  /// An event that has only a Firebase form, with empty params, used to check routing by form.
  /// </summary>
  record FbOnly(string eventName) : IFirebaseEvent {
    public IDictionary<string, OneOf<string, long, double>> firebaseParams() => FirebaseEvent.createEmptyParams();
  }

  LORVARELAnalyticsReal real(string[] gaList, string[] fbList) =>
    new LORVARELAnalyticsReal(ga, fb, new LORVARELAnalyticsSettings(gaList.ToImmutableHashSet(), fbList.ToImmutableHashSet()));

  [Fact]
  public void theLoadersAnalyticsReachBothServicesAndNothingInTheEditor() {
    var loader = startScene().loader;
    loader.analytics.report(new AE_UIButtonClick("Play"));
    Assert.Equal("GAEvent[ui_button_click, action: Play]", loader.gaClient.received.Last().ToString());
    Assert.Equal("FirebaseEvent[ui_button_click: button_name=Play]", loader.firebaseClient.received.Last().ToString());
    // With the editor flag set, the Back click must reach neither client.
    UnityEngine.Application.editor = true;
    loader.analytics.report(new AE_UIButtonClick("Back"));
    Assert.DoesNotContain(loader.gaClient.received.Concat<object>(loader.firebaseClient.received), e => e.ToString().Contains("Back"));
  }

  [Fact]
  public void anEventGoesOnlyToTheServicesWhoseWhitelistHasItsNameAndWhoseFormItHas() {
    // With the second argument false an event goes out only where its name is whitelisted:
    // batch_restore misses GA because the list holds batch, and nothing reaches Firebase, whose
    // list is empty. With true the whitelists are passed over, yet FbOnly still never reaches GA,
    // having no GA form.
    var a = real(new[] { "ui_button_click", "batch", "fb_only" }, new string[0]);
    Assert.Equal(new LORVARELAnalyticsReal.Report(true, false), a.reportInternal(new AE_UIButtonClick("x"), false));
    Assert.Equal(new LORVARELAnalyticsReal.Report(false, false), a.reportInternal(new AE_BatchRestore(F.none<string>()), false));
    Assert.Equal(new LORVARELAnalyticsReal.Report(false, false), a.reportInternal(new FbOnly("fb_only"), false));
    Assert.Equal(new LORVARELAnalyticsReal.Report(false, true), a.reportInternal(new FbOnly("fb_only"), true));
    Assert.Equal(new LORVARELAnalyticsReal.Report(true, true), a.reportInternal(new AE_BatchRestore(F.none<string>()), true));
    Assert.Equal(new[] { "ui_button_click", "batch_restore" }, ga.received.Select(e => ((GAEvent) e).category));
    Assert.Equal(new[] { "fb_only", "batch_restore" }, fb.received.Select(e => e.name));
  }

  [Fact]
  public void anInvalidFirebaseEventIsNotSentAndItsErrorsAreOneWarning() {
    // The name breaks two Firebase naming rules; nothing is sent and both messages arrive together
    // in a single warning.
    Assert.False(real(new string[0], new[] { "google_bad-name" }).reportInternal(new FbOnly("google_bad-name"), false).firebaseSubmitted);
    Assert.Empty(fb.received);
    var warning = Assert.Single(logs, l => l.StartsWith("Warning"));
    Assert.Contains("must start with a letter", warning);
    Assert.Contains("must not start with", warning);
  }

  [Fact]
  public void theEventsGiveTheirGAAndFirebaseForms() {
    // A 600-character failure text: GA's label keeps the first 500 characters, and Firebase's
    // failure param holds characters 500 to 599, the last 100.
    var err = "<" + new string('-', 598) + ">";
    // The fetched_from label and param come from the host of the second URL, report.test, and the
    // 0.25 second duration appears as 250 ms.
    var src = new ConfigJsonWithSource(new ConfigJsonWithSource.Urls(new Uri("http://f.test/c"), new Uri("http://report.test/r")), "{}");
    var a = real(new string[0], new string[0]);
    foreach (var e in new IAnalyticsEvent[] {
      new AE_BatchRedeem("C1", F.none<string>()), new AE_BatchRedeem("C2", F.some(err)),
      new AE_BatchRestore(F.none<string>()), new AE_BatchRestore(F.some("e")),
      new Fetch("main", Either<Fail, Fetch.Data>.Right(new Fetch.Data(src, Duration.fromSeconds(0.25f)))),
      new Fetch("main", Either<Fail, Fetch.Data>.Left(new Fail("x"))),
      new AE_Loader_ReportConfigState("m", F.none<Either<Fail, ConfigJsonWithSource>>(), false),
      new AE_Loader_ReportConfigState("m", F.some(Either<Fail, ConfigJsonWithSource>.Left(new Fail("x"))), true),
      new AE_Loader_ReportConfigState("m", F.some(Either<Fail, ConfigJsonWithSource>.Right(src)), false),
      new AE_Loader_InitCfg_LORVARELGame(true),
    }) a.reportInternal(e, true);
    // A successful background fetch gives two GA items, an event and a timing, while a failed one
    // gives only the event, labelled failed. For config state, none reads as timeout, Left as
    // failure and Right as success, and the flag picks has-cached or not-cached.
    Assert.Equal(new[] {
      "GAEvent[batch_redeem, action: success, label: C1]", $"GAEvent[batch_redeem, action: error, label: {err[..500]}]",
      "GAEvent[batch_restore, action: success]", "GAEvent[batch_restore, action: error, label: e]",
      "GAEvent[loader_config_fetch_in_background, action: main, label: report.test]",
      "GATiming[loader_config_fetch_in_background, main: 250ms]",
      "GAEvent[loader_config_fetch_in_background, action: main, label: failed]",
      "GAEvent[loader_report_config_state, action: timeout-not-cached, label: m]",
      "GAEvent[loader_report_config_state, action: failure-has-cached, label: m]",
      "GAEvent[loader_report_config_state, action: success-not-cached, label: m]",
      "GAEvent[loader_init_cfg_tlpgame, label: has-cached]",
    }, ga.received.Select(e => e.ToString()));
    // The slice [14..^1] strips the 14-character FirebaseEvent[ prefix and the closing bracket. A
    // batch_restore event without a failure has no params, which leaves nothing after the colon.
    Assert.Equal(new[] {
      "batch_redeem: code=C1", $"batch_redeem: code=C2, failure={err[500..]}", "batch_restore: ", "batch_restore: failure=e",
      "loader_config_fetch_in_background: config_name=main, fetched_from=report.test, time=250",
      "loader_config_fetch_in_background: config_name=main, fetched_from=failed",
      "loader_report_config_state: config_name=m, result=timeout, cached=False",
      "loader_report_config_state: config_name=m, result=failure, cached=True",
      "loader_report_config_state: config_name=m, result=success, cached=False",
      "loader_init_cfg_tlpgame: cached=True",
    }, fb.received.Select(e => e.ToString()[14..^1]));
  }
}
