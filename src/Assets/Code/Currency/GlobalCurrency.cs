/*
 * Stores the coin total in a persisted player preference wrapped as a reactive reference and shows
 * it with a count-up animation. init loads the total, subscribes to its changes and reads the box
 * price from config. Each change restarts the animation, which Update plays over two seconds.
 */
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Components;
using UnityEngine;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine.UI;
using com.beltelor.CalroRa.Components.Interfaces;
using DebugConsole = com.beltelor.CalroRa.Components.DebugConsole;

namespace Assets.Code.Currency
{
    public class GlobalCurrency : MonoBehaviour, IMB_Update
    {
        private const string CURRENCY = "currency-total";
        private int _boxPrice;
        public int boxPrice => _boxPrice;
        public RectTransform icon;
        public Text currencyText;
        public UIClickForwarder buyCoins;
        public RxRef<int> totalCurrency;

        public GameObject plusIcon;

        private int currentCoinsDisplayed;
        private int coinAmountTarget;
        private int coinAmountStart;
        private float animationProgress;
        private const float timeToReachCoinAmountTarget = 2.0f;

        public void init(Configuration.FKRsGameConfig gameConfig)
        {
            totalCurrency = PrefVal.player.integer(CURRENCY, 0).toRxRef();
            currentCoinsDisplayed = totalCurrency.value;
            currencyText.text = totalCurrency.value + "";

            totalCurrency.subscribe(amount => {
                // Starting from the shown number rather than the old total keeps the count smooth
                // when a second change arrives mid-animation.
                coinAmountStart = currentCoinsDisplayed;
                coinAmountTarget = amount;
                animationProgress = 0f;
            });
            
            _boxPrice = gameConfig.coinCurrencySettings.lotteryBoxPrice;

            DebugConsole.DConsole.instance.onShow += dc => {
                var r = dc.registrarFor("GlobalCurrency");
                r.register("Add coins", () => totalCurrency.value += 2500);
                // Subtracts at most 2500 and never more than the total, so 1000 coins drop to 0,
                // not -1500.
                r.register("Remove Coins", () => totalCurrency.value -= totalCurrency.value < 2500 ? totalCurrency.value : 2500);
            };
        }

        public bool canAndBuyBox()
        {
            // When the total is short, nothing is deducted, so a false result means no coins were
            // spent.
            if (totalCurrency.value < boxPrice) return false;

            totalCurrency.value -= boxPrice;
            return true;
        }

        public void Update()
        {
            if (currentCoinsDisplayed == coinAmountTarget)
                return;

            // Mathf.Lerp clamps progress at 1, so after two seconds the shown value equals the
            // target and the check above stops further updates. For example, going from 100 to
            // 600, one second in shows 350.
            animationProgress += Time.deltaTime / timeToReachCoinAmountTarget;
            currentCoinsDisplayed = (int) Mathf.Lerp(coinAmountStart, coinAmountTarget, animationProgress);
            currencyText.text = currentCoinsDisplayed + "";
        }
    }
}
