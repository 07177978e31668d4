/*
 * Spawns screen dirt when the car splashes in mud. init merges the splash streams of every
 * WaterFloatSimple under the car and keeps the events tagged mud. It passes them through
 * onceEvery(1f), then calls spawn, which instantiates a randomly picked dirt prefab.
 */
using System;
using System.Linq;
using Assets.Code.Screens;
using Assets.Code.Utils;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Code.GamePlugins
{
    public class ScreenDirt : BaseGamePlugin
    {
        public float forceThreshold = 1;
        public GameObject[] dirtPrefabs;
        public override void init(WorldBinding world, PlayScreen playScreen, BaseCar car) {
            BaseCar.joinObs(
                car.GetComponentsInChildren<WaterFloatSimple>()
                    .Select(c => c.splash)
                    .ToArray()
            )
                .filter(t => t.CompareTag("mud"))
                .onceEvery(1f)
                .subscribe(_ => spawn());
        }

        void spawn()
        {
            var prefab = dirtPrefabs.random();
            prefab.each(go => { Instantiate(go); });
        }
    }
}
