using System;
using Assets.Code.GamePlugins;
using Assets.Code.Models;
using Assets.Code.Screens;
using UnityEngine;

namespace Assets.Code {
  /// <summary>
  /// A world's prefabs and assets: its screens, cars, levels and game plugins, set in the scene.
  /// </summary>
  public class WorldBinding : MonoBehaviour {
    /// <summary>
    /// Unique per world, so each world keeps its own saved state.
    /// </summary>
    public string prefix;
    public CarSelectScreenBase carSelectScreenPrefab;
    public LevelSelectScreen levelSelectScreenPrefab;
    public LevelFinishedScreenBase finishScreenPrefab;
    public BaseCar[] cars;
    public LevelAchievments[] levels;
    public BaseGamePlugin[] gamePlugins;

    public LevelAchievments getAchievements(LevelId levelId) => levels[levelId.index];

    [Serializable]
    public class LevelAchievments {
      public string[] achievements;

      public override string ToString() => string.Join(", ", achievements);
    }
  }
}
