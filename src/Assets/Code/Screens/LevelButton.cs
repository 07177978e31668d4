using Assets.Code.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Screens {
  /// <summary>
  /// A level's button on the level select screen. It shows the level's completed achievements.
  /// </summary>
  public class LevelButton : MonoBehaviour, IScreenElement, IScreenElementTick {
    public int level;
    public Text achievementsText;
    WorldModel world;

    public LevelId levelId => new LevelId(level);

    public void init(WorldModel world) { this.world = world; }

    public void tick() {
      achievementsText.text = $"{world.getCompletedAchievements(levelId)}/{world.binding.getAchievements(levelId).achievements.Length}";
    }
  }
}
