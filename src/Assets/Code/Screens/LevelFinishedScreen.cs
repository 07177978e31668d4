using Assets.Code.Currency;
using Assets.Code.Levels.Instance;
using Assets.Code.Models;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Screens {
  /// <summary>
  /// Shows a finished level's results. The continue button asks for an interstitial, and the
  /// incentive button, shown only while an incentive is available, asks for an incentivized ad.
  /// </summary>
  public class LevelFinishedScreen : LevelFinishedScreenBase {
    public Text resultText;
    public GameObject continueButton;
    public GameObject incentiveButton;

    protected override void init() {
      continueButton.uiClick().subscribe(_ => _showInterstitial.push(F.unit));
      incentiveButton.uiClick().subscribe(_ => _showIncentivized.push(new Promise<Option<Future<bool>>>()));
      availableIncentive.subscribe(incentiveButton.SetActive);
    }

    public override void refresh(
      LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult,
      Option<GlobalCurrency> currencyManager
    ) {
      resultText.text = $"{levelId}: {data}" + advancedResult.fold("", r => $", {r}") +
        currencyManager.fold("", c => $", coins: {c.totalCurrency.value}");
    }
  }
}
