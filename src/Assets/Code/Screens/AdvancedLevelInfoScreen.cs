/*
 * Screen, left out of navigation history, that shows a level's achievements next to its completed
 * count and lets the player flip between tilt and button controls.
 */
using Assets.Code.Models;
using Assets.Code.Screens.Factories;
using Assets.Code.Utils;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;
using DG.Tweening;
using game_general.Utils;
using TypeSafe.Guid;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Assets.Code.Screens {
  public class AdvancedLevelInfoScreen : Screen {
    public GameObject controlsTilt;
    public GameObject controlsButtons;
    public GameObject playButton;
    public Text achevmenText;
    public Text starsText;

    public override bool recordInHistory => false;

    protected override void init() {
      // Both control icons toggle the same shared setting, and the subscription below then shows
      // only the icon that matches the new value.
      controlsTilt.uiClick().subscribe(changeControls);
      controlsButtons.uiClick().subscribe(changeControls);

      Settings.accelerometerControls.subscribe(accel => {
        controlsTilt.gameObject.SetActive(accel);
        controlsButtons.gameObject.SetActive(!accel);
      });
    }

    /// <summary>
    /// Reads the currently selected world, writes the level's achievements and completed count as
    /// text, and returns itself so a caller can chain after refresh.
    /// </summary>
    public AdvancedLevelInfoScreen refresh(LevelId levelId) {
      var world = selectedWorld.value;
      WorldBinding.LevelAchievments achs = world.binding.getAchievements(levelId);
      var complete = world.getCompletedAchievements(levelId);
      achevmenText.text = achs.ToString();
      starsText.text = complete.ToString();
      return this;
    }

    /// <summary>
    /// Inverts the global accelerometer flag; the click payload is ignored.
    /// </summary>
    static void changeControls(Unit _) {
      Settings.accelerometerControls.value = !Settings.accelerometerControls.value;
    }
  }
}
