/*
 * Base for gameplay plugins, each set up through init with the world, the play screen and the car.
 */
using Assets.Code.Screens;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace Assets.Code.GamePlugins
{
    public abstract class BaseGamePlugin : MonoBehaviour
    {
        public abstract void init(WorldBinding world, PlayScreen playScreen, BaseCar car);
    }
}
