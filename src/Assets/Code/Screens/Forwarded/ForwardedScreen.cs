using System.Collections.Generic;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens.Events;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Code.Screens.Forwarded
{
    public class ForwardedScreen : UIBehaviour
    {
        protected WorldModel world;
        protected IObserver<ScreenEvent> eventStream;
        protected LORVARELAnalytics analytics;

        protected GameConfigBase gameConfig;

        protected virtual void init()
        {

        }

        /// <summary>
        /// Stores the shared services first, then runs the subclass hook, then inits the child
        /// elements. A subclass init() can therefore already use world and the other fields.
        /// </summary>
        public void init(
            WorldModel world, IObserver<ScreenEvent> eventStream, LORVARELAnalytics analytics, GameConfigBase gameConfig
        )
        {
            this.world = world;
            this.eventStream = eventStream;
            this.analytics = analytics;
            this.gameConfig = gameConfig;

            init();

            // The static list is reused so each call allocates nothing. It is cleared afterwards,
            // which keeps it from holding on to elements of a destroyed screen.
            // Passing true also picks up inactive children, so hidden elements get their world
            // too.
            GetComponentsInChildren(true, list);
            foreach (var screenElement in list)
            {
                screenElement.init(world);
            }
            list.Clear();
        }

        static readonly List<IScreenElement> list = new List<IScreenElement>();

        /// <summary>
        /// Returns true when the screen consumed the back press. The default false leaves the press
        /// to the caller.
        /// </summary>
        public virtual bool handleBack() { return false; }
    }

}
