/*
 * Hosts one child screen per selected world. Each time selectedWorld publishes, the old child is
 * destroyed and a new one is built from getScreen, initialized, handed to initScreen, and scanned
 * for tick elements. Ticks and back presses go to that child.
 */
using System;
using Assets.Code.Screens.Forwarded;
using UnityEngine;
using Assets.Code.Models;

namespace Assets.Code.Screens {
    public abstract class ScreenForwarder<T> : Screen where T: ForwardedScreen {
        [NonSerialized] public T currentScreen;

        protected override void init() {
            baseScreenName = screenName;
            selectedWorld.subscribe(w => {
                if (currentScreen) Destroy(currentScreen.gameObject);
                currentScreen = Instantiate(getScreen(w));
                // Passing false keeps the prefab's local layout rather than its world position.
                currentScreen.transform.SetParent(transform, false);
                currentScreen.init(selectedWorld.value, eventStream, analytics, gameConfig);
                initScreen();
                // Passing true also collects inactive children, so hidden elements still tick.
                tickElements = currentScreen.GetComponentsInChildren<IScreenElementTick>(true);
            });
        }

        private IScreenElementTick[] tickElements = new IScreenElementTick[0];

        public override void tick() {
            foreach (var i in tickElements) i.tick();
        }

        /// <summary>
        /// A world must have been published first, or currentScreen is still unset.
        /// </summary>
        public override bool handleBack() { return currentScreen.handleBack(); }

        protected abstract T getScreen(WorldModel world);
        protected abstract void initScreen();
        protected abstract string screenName { get; }
    }
}
