/*
 * Adds buying with coins to the car unlock screen. The button, price text and chest image are
 * serialized private fields exposed read-only through IHasBuyWithCoinsButton. Other code can then
 * reach them without depending on the concrete screen.
 */
using Assets.Code.Models;
using Assets.Code.Models.Definitions;
using Assets.Code.Models.Values;
using Assets.Code.Screens.Events;
using Assets.Code.Screens.Unlock;
using com.beltelor.CalroRa.Android;
using com.beltelor.CalroRa.Components;
using com.beltelor.CalroRa.Debugging;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using Rackspace.Collections;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Code.Screens.Unlock
{
    public class CarUnlockScreen : ItemUnlockScreen, IHasBuyWithCoinsButton
    {
        [SerializeField] UIClickForwarder _buyWithCoins;
        [SerializeField] UnityEngine.UI.Text _coinPrice;

        public UIClickForwarder buyWithCoins => _buyWithCoins;
        public UnityEngine.UI.Text coinPrice => _coinPrice;

        [SerializeField]
        UnityEngine.UI.Image _chestImage;

        public UnityEngine.UI.Image ChestImage => _chestImage;


        /// <summary>
        /// activeSelf reads the object's own flag and ignores its parents. A buy button switched on
        /// therefore counts even under an inactive parent, and even when the base screen has no
        /// active buttons.
        /// </summary>
        public override bool hasActiveButtons => base.hasActiveButtons || _buyWithCoins.gameObject.activeSelf;
    }

    public interface IHasBuyWithCoinsButton
    {
        UIClickForwarder buyWithCoins { get; }
        UnityEngine.UI.Text coinPrice { get; }
        UnityEngine.UI.Image ChestImage { get; }
    }
}
