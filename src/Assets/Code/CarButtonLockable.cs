/*
 * Car button that shows a skin model's car, labels the play button with the store listing title,
 * and swaps a lock overlay with the play button.
 */
using Assets.Code.Models;
using com.beltelor.CalroRa.Extensions;
using UnityEngine;

namespace Assets.Code {
  public class CarButtonLockable : CarButton {
    public GameObject lockGO;
    public GameObject playButton;
    public UnityEngine.UI.Text playButtonText;
    public void setModel(CarsSkinModel model) {
      base.setCar(model.prefab);
      playButtonText.text = model.prefab.iapData.defaultLanguageListing.title;
      // Reacts to each unlock value while this component lives: locked shows only lockGO, and
      // unlocked shows only playButton.
      model.isUnlocked.subscribeWhileAlive(this, b => {
        lockGO.SetActive(!b);
        playButton.SetActive(b);
      });
    }
  }
}
