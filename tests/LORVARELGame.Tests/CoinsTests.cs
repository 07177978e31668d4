/*
 * Checks how the shown coin balance follows the stored total: a box purchase or any other change
 * counts the label from the number on screen to the new total over two seconds. A refused purchase
 * leaves the total alone. The debug console's add and remove commands move the total in steps of
 * 2500, and removal stops at zero.
 */
using com.beltelor.CalroRa.Components.DebugConsole;
using UnityEngine;
using Xunit;

public class CoinsTests : GameTest {
  [Fact]
  public void aPurchaseCountsTheCoinsDownToTheNewBalanceInTwoSecondsAndASecondStartShowsIt() {
    // 700 coins cover the shipped box price of 500, so the purchase goes through and the total
    // drops to 200.
    PlayerPrefs.SetInt("currency-total", 700);
    var coins = startScene().currency;
    Assert.Equal("700", coins.currencyText.text);
    Assert.True(coins.canAndBuyBox());
    frames(1, 1f);
    // One second into the two-second count, the label is halfway from 700 to 200: 700 - 250 = 450.
    Assert.Equal("450", coins.currencyText.text);
    // A change during the count goes on from the number shown.
    coins.totalCurrency.value = 1200;
    frames(1, 1f);
    // The new count starts from the shown 450, not from 200: one second later it is at 450 + (1200
    // - 450) / 2 = 825.
    Assert.Equal("825", coins.currencyText.text);
    frames(10);
    Assert.Equal("1200", coins.currencyText.text);
    coins.totalCurrency.value = 200;
    // 19 frames of 0.1 s is 1.9 s, just short of the two seconds, so the target must not be
    // reached yet.
    frames(19);
    Assert.NotEqual("200", coins.currencyText.text);
    frames(1);
    Assert.Equal("200", coins.currencyText.text);
    resetEngine();
    // After the engine reset, a fresh scene shows the last saved total at once, with no count.
    Assert.Equal("200", startScene().currency.currencyText.text);
  }

  [Fact]
  public void aRefusedPurchaseChangesNothingAndTheConsoleRemovesCoinsDownToZero() {
    PlayerPrefs.SetInt("currency-total", 499);
    var coins = startScene().currency;
    // 499 is one coin short of the box price of 500.
    Assert.False(coins.canAndBuyBox());
    Assert.Equal(499, coins.totalCurrency.value);
    DConsole.instance.show();
    // Show is called first so that run reaches the command.
    DConsole.instance.run("GlobalCurrency/Add coins");
    Assert.Equal(2999, coins.totalCurrency.value);
    DConsole.instance.run("GlobalCurrency/Remove Coins");
    Assert.Equal(499, coins.totalCurrency.value);
    // A second removal of 2500 from 499 ends at zero, not at a negative total.
    DConsole.instance.run("GlobalCurrency/Remove Coins");
    Assert.Equal(0, coins.totalCurrency.value);
  }
}
