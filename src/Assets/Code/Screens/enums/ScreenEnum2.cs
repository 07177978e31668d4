/*
 * Maps a screen object name to its ScreensEnum value by exact, case-sensitive string comparison. A
 * screen and its Forwarder variant map to the same value: both Car Select and Car Select Forwarder
 * give CarSelect, and Currency Dialogs gives Currency. Any other name, including a differently
 * cased one, yields none, so callers must handle the empty option.
 */
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace Assets.Code.Screens.enums
{
    public class ScreenEnum2
    {
        public static Option<ScreensEnum> getEnumFromScreenName(string name)
        {
            return name == "Start" ? F.some(ScreensEnum.Start) :
                   name == "Car Select" ? F.some(ScreensEnum.CarSelect) :
                   name == "Car Select Forwarder" ? F.some(ScreensEnum.CarSelect) :
                   name == "Level Select" ? F.some(ScreensEnum.LevelSelect) :
                   name == "Level Select Forwarder" ? F.some(ScreensEnum.LevelSelect) :
                   name == "World Select" ? F.some(ScreensEnum.WorldSelect) :
                   name == "World Unlock" ? F.some(ScreensEnum.WorldUnlock) :
                   name == "No Ads" ? F.some(ScreensEnum.NoAds) :
                   name == "Play" ? F.some(ScreensEnum.Play) :
                   name == "Level Finished" ? F.some(ScreensEnum.LevelFinished) :
                   name == "Level Finished Forwarder" ? F.some(ScreensEnum.LevelFinished) :
                   name == "Parental Gate" ? F.some(ScreensEnum.ParentalGate) :
                   name == "Settings" ? F.some(ScreensEnum.Settings) :
                   name == "Lottery" ? F.some(ScreensEnum.Lottery) :
                   name == "Currency Dialogs" ? F.some(ScreensEnum.Currency) :
                   F.none<ScreensEnum>();
        }
    }
}
