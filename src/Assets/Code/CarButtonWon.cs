/*
 * Car button that only shows the car prefab of a skin model through the base setCar.
 */
using Assets.Code.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Code {
	public class CarButtonWon : CarButton {
    public Image unlockLotteryChest;
    public void setModel(CarsSkinModel model) {
			base.setCar(model.prefab);
		}
	}
}
