/*
 * Immutable configuration values for lottery and world prices, level-finish rewards, the
 * car-select carousel, fuel, rate-us timing, modal dialogs, play-button placement and per-screen
 * ad settings. Each struct keeps only readonly fields that its constructor sets once, so a value
 * is built whole and never changed afterwards. GeneralGameSettings, for one, is filled from parsed
 * configuration in GameConfigBase. Every struct overrides ToString to print a label followed by
 * each field as name: value, which is how these values appear in logs.
 */
using System;
using System.Collections.Immutable;
using Assets.Code.Data;
using Assets.Code.FreeItems.Helpers;
using Assets.Code.KidsLandingScreen.Popups;
using Assets.Code.Screens.Dialog;
using Assets.Code.Screens.enums;
using UnityEngine;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Data.str;
using com.beltelor.CalroRa.Functional;
using Object = UnityEngine.Object;

namespace Assets.Code.Config {
    /// <summary>
    /// Pairs the box price with the unboxed-car price; both are uint, so neither can hold a
    /// negative amount.
    /// </summary>
    public struct CarBoxLottery {
        public readonly uint boxPrice;
        public readonly uint unboxedCarPrice;

        public CarBoxLottery(uint boxPrice, uint unboxedCarPrice) {
            this.boxPrice = boxPrice;
            this.unboxedCarPrice = unboxedCarPrice;
        }

        public override string ToString() {
            // GetType().Name yields the struct's name, so prices 100 and 50 print as
            // CarBoxLottery[boxPrice: 100, unboxedCarPrice: 50, ]; the comma before the closing
            // bracket is part of the format every ToString here uses.
            return $"{GetType().Name}[{nameof(boxPrice)}: {boxPrice}, {nameof(unboxedCarPrice)}: {unboxedCarPrice}, ]";
        }
    }

    /// <summary>
    /// Holds a base chance plus a list of counts in guaranteedCarWinningAfter; the list is an
    /// ImmutableArray, so holders cannot alter it after construction.
    /// </summary>
    public struct LevelFinishRewards {
        public readonly float baseCarWinningChance;
        /// <summary>
        /// A default ImmutableArray, such as the one in this struct's zero value, is uninitialised
        /// rather than empty, and reading its Length or enumerating it throws.
        /// </summary>
        public readonly ImmutableArray<int> guaranteedCarWinningAfter;

        public LevelFinishRewards(float baseCarWinningChance, ImmutableArray<int> guaranteedCarWinningAfter) {
            this.baseCarWinningChance = baseCarWinningChance;
            this.guaranteedCarWinningAfter = guaranteedCarWinningAfter;
        }
        public override string ToString() {
            return $"{GetType().Name}[{nameof(baseCarWinningChance)}: {baseCarWinningChance}, {nameof(guaranteedCarWinningAfter)}: {guaranteedCarWinningAfter}, ]";
        }
    }

    /// <summary>
    /// A single coin price; a uint, so it cannot be negative.
    /// </summary>
    public struct WorldBuyScreen {
        public readonly uint worldCoinPrice;

        public WorldBuyScreen(uint worldCoinPrice) {
            this.worldCoinPrice = worldCoinPrice;
        }

        public override string ToString() {
            return $"{GetType().Name}[{nameof(worldCoinPrice)}: {worldCoinPrice}, ]";
        }
    }

    /// <summary>
    /// Carousel layout with scales and spacings given per tier of page: the selected page, pages
    /// adjacent to it, and all other pages, plus page size and a wrapCarouselAround flag.
    /// </summary>
    public struct CarSelectCfg {
        /// <summary>
        /// A uint, so a page size cannot be negative; zero is not rejected here.
        /// </summary>
        public readonly uint itemsPerPage;
        public readonly int spaceBetweenSelectedAndAdjacentPages;
        public readonly int spaceBetweenOtherPages;
        public readonly float selectedPageItemsScale;
        public readonly float adjacentToSelectedPageItemsScale;
        public readonly float otherPagesItemsScale;
        public readonly bool wrapCarouselAround;
        /// <summary>
        /// Parameters run flag first, then the three scales, the two spacings and itemsPerPage
        /// last, which differs from the field order; the three float scales and two int spacings
        /// would still compile if swapped among themselves, so callers must keep this order.
        /// </summary>
        public CarSelectCfg(bool wrapCarouselAround, float selectedPageItemsScale,
            float adjacentToSelectedPageItemsScale, float otherPagesItemsScale,
            int spaceBetweenSelectedAndAdjacentPages, int spaceBetweenOtherPages,
            uint itemsPerPage) {
            this.wrapCarouselAround = wrapCarouselAround;
            this.adjacentToSelectedPageItemsScale = adjacentToSelectedPageItemsScale;
            this.selectedPageItemsScale = selectedPageItemsScale;
            this.spaceBetweenSelectedAndAdjacentPages =
                spaceBetweenSelectedAndAdjacentPages;
            this.itemsPerPage = itemsPerPage;
            this.spaceBetweenOtherPages = spaceBetweenOtherPages;
            this.otherPagesItemsScale = otherPagesItemsScale;
        }

        public override string ToString() {
            return
                $"{GetType().Name}[{nameof(itemsPerPage)}: {itemsPerPage}, {nameof(spaceBetweenSelectedAndAdjacentPages)}: {spaceBetweenSelectedAndAdjacentPages}, {nameof(spaceBetweenOtherPages)}: {spaceBetweenOtherPages}, {nameof(selectedPageItemsScale)}: {selectedPageItemsScale}, {nameof(adjacentToSelectedPageItemsScale)}: {adjacentToSelectedPageItemsScale}, {nameof(otherPagesItemsScale)}: {otherPagesItemsScale}, {nameof(wrapCarouselAround)}: {wrapCarouselAround}, ]";
        }
    }

    /// <summary>
    /// Fuel limits as plain ints: maxFuel, a wait in fuelWaitSecons (spelled so in both field and
    /// printed output), and a freeRefills flag; no range is checked.
    /// </summary>
    public struct AdvancedSettings {
        public readonly int maxFuel;
        public readonly int fuelWaitSecons;
        public readonly bool freeRefills;

        public AdvancedSettings(int maxFuel, int fuelWaitSecons, bool freeRefills) {
            this.maxFuel = maxFuel;
            this.fuelWaitSecons = fuelWaitSecons;
            this.freeRefills = freeRefills;
        }

        public override string ToString() {
            return
                $"{GetType().Name}[{nameof(maxFuel)}: {maxFuel}, {nameof(fuelWaitSecons)}: {fuelWaitSecons}, {nameof(freeRefills)}: {freeRefills}, ]";
        }
    }

    /// <summary>
    /// Only the delay; GameConfigBase fills it from the rate-us section's delay-time value.
    /// </summary>
    public struct RateUsData {
        public readonly float delayTime;
        
        public RateUsData(float delayTime) {
            this.delayTime = delayTime;
        }

        public override string ToString() {
            // Prints the fixed label RateUs rather than the type name.
            return $"RateUs[{nameof(delayTime)}: {delayTime}, ]";
        }
    }
    
    /// <summary>
    /// One modal dialog: body text, optional placeholder text and mascot trigger, a close-button
    /// flag, size, two button slots, an optional delay and an optional completion flag. Optional
    /// parts use Option, so an absent value is explicit rather than null or zero.
    /// </summary>
    public struct DialogVariant {
        public readonly string text;
        public readonly Option<string> placeHolderText;
        public readonly Option<string> mascotTrigger;

        /// <summary>
        /// Each Option in the pair can be empty on its own, so a dialog may carry zero, one or two
        /// buttons.
        /// </summary>
        public readonly Tpl<Option<Button>, Option<Button>> buttons;
        public readonly bool showCloseButton;
        public readonly float width;
        public readonly float height;
        public readonly Option<float> conner1Conner2Delay;
        public readonly Option<bool> CompletionOnShow;

        /// <summary>
        /// Parameter order differs from the field order; the two Option&lt;string&gt; parameters
        /// are adjacent, so swapping placeholder and mascot trigger would still compile.
        /// </summary>
        public DialogVariant(
            string text, 
            bool showCloseButton,
            float width, float height, 
            Option<string> placeHolderText,
            Option<string> mascotTrigger,
            Option<bool> completionOnShow,
            Tpl<Option<Button>, Option<Button>> buttons,
            Option<float> conner1Conner2Delay
            ) 
        {
            this.text = text;
            this.showCloseButton = showCloseButton;
            this.width = width;
            this.height = height;
            this.placeHolderText = placeHolderText;
            this.mascotTrigger = mascotTrigger;
            CompletionOnShow = completionOnShow;
            this.buttons = buttons;
            this.conner1Conner2Delay = conner1Conner2Delay;
        }

        public override string ToString() {
            return
                $"{GetType().Name}[{nameof(text)}: {text}, {nameof(buttons)}: {buttons}, {nameof(showCloseButton)}: {showCloseButton}, {nameof(width)}: {width}, {nameof(height)}: {height}, {nameof(placeHolderText)}: {placeHolderText}, {nameof(mascotTrigger)}: {mascotTrigger}, {nameof(CompletionOnShow)}: {CompletionOnShow}, {nameof(conner1Conner2Delay)}: {conner1Conner2Delay}, ]";
        }

        /// <summary>
        /// Wraps a dialog name string in its own type, so Button.action can keep a named dialog
        /// apart from a ModalDialog.ButtonAction.
        /// </summary>
        public struct DialogName {
            public readonly string text;
            

            public DialogName(string text) {
                this.text = text;
            }

            public override string ToString() {
                return $"{GetType().Name}[{nameof(text)}: {text}, ]";
            }
        }

        public struct Button {
            public readonly string text;
            public readonly ModalDialog.ButtonColor color;
            /// <summary>
            /// Either holds exactly one of the two: a ModalDialog.ButtonAction or a DialogName.
            /// </summary>
            public readonly Either<ModalDialog.ButtonAction, DialogName> action;

            public Button(
                string text, ModalDialog.ButtonColor color, Either<ModalDialog.ButtonAction, DialogName> action) {
                this.text = text;
                this.color = color;
                this.action = action;
            }

            public override string ToString() {
                return
                    $"DialogVariant[{nameof(text)}: {text}, {nameof(color)}: {color}, {nameof(action)}: {action}, ]";
            }
        }
    }

    /// <summary>
    /// A struct with the same name and fields is declared in Assets.Code.Configuration; the two are
    /// distinct types, and code inside that namespace resolves the name to its own copy.
    /// </summary>
    public struct PlayButtonPosNew {
        public readonly float right;
        public readonly float top;
        public readonly float scale;

        public PlayButtonPosNew(float right, float top, float scale) {
            this.right = right;
            this.top = top;
            this.scale = scale;
        }

        public override string ToString() {
            return $"{GetType().Name}[{nameof(right)}: {right}, {nameof(top)}: {top}, {nameof(scale)}: {scale}, ]";
        }
    }

    /// <summary>
    /// Three boolean switches plus three lists of ScreensEnum values naming screens for banners,
    /// no-ads and the offerwall; GameConfigBase fills it from the general-settings section.
    /// </summary>
    public struct GeneralGameSettings {
        public readonly bool alwaysRefreshBanner;
        public readonly bool startScreenMoreGamesEnabled;
        public readonly bool startScreenRateUsEnabled;
        public readonly ImmutableArray<ScreensEnum> showBannerScreens;
        public readonly ImmutableArray<ScreensEnum> showNoAdsScreens;
        public readonly ImmutableArray<ScreensEnum> showOfferwallScreens;

        /// <summary>
        /// alwaysRefreshBanner comes first, the three screen lists next and the two start-screen
        /// flags last; the lists share one type, so only their position tells them apart.
        /// </summary>
        public GeneralGameSettings(bool alwaysRefreshBanner, ImmutableArray<ScreensEnum> showBannerScreens, 
            ImmutableArray<ScreensEnum> showNoAdsScreens, ImmutableArray<ScreensEnum> showOfferwallScreens,
            bool startScreenMoreGamesEnabled, bool startScreenRateUsEnabled) {
            this.alwaysRefreshBanner = alwaysRefreshBanner;
            this.showBannerScreens = showBannerScreens;
            this.showNoAdsScreens = showNoAdsScreens;
            this.showOfferwallScreens = showOfferwallScreens;
            this.startScreenMoreGamesEnabled = startScreenMoreGamesEnabled;
            this.startScreenRateUsEnabled = startScreenRateUsEnabled;
        }

        public override string ToString() {
            return
                $"{GetType().Name}[{nameof(alwaysRefreshBanner)}: {alwaysRefreshBanner}, {nameof(showBannerScreens)}: {showBannerScreens}, {nameof(showNoAdsScreens)}: {showNoAdsScreens}, {nameof(showOfferwallScreens)}: {showOfferwallScreens}, {nameof(startScreenMoreGamesEnabled)}: {startScreenMoreGamesEnabled}, {nameof(startScreenRateUsEnabled)}: {startScreenRateUsEnabled}, ]";
        }
    }
    
    
    /// <summary>
    /// A float worldUnlockDuration with no unit enforced here, and a dayUnlocks flag.
    /// </summary>
    public struct GeneralGameSettingsKids {
        public readonly float worldUnlockDuration;
        public readonly bool dayUnlocks;
        public GeneralGameSettingsKids(float worldUnlockDuration, bool dayUnlocks) {
            this.worldUnlockDuration = worldUnlockDuration;
            this.dayUnlocks = dayUnlocks;
        }
        public override string ToString() {
            return
                $"GeneralGameSettings[{nameof(worldUnlockDuration)}: {worldUnlockDuration}, {nameof(dayUnlocks)}: {dayUnlocks}, ]";
        }
    }
    
}
