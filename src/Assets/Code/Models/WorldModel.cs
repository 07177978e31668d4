using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Reactive;

namespace Assets.Code.Models {
  /// <summary>
  /// A world's state: its binding and its cars. Completed achievements are read from the player
  /// prefs under the world prefix.
  /// </summary>
  public class WorldModel {
    public readonly WorldBinding binding;
    public readonly ImmutableArray<CarsSkinModel> carsSkinModels;
    public IEnumerable<CarsSkinModel> currentWorldCarsSkinModels => carsSkinModels;

    public WorldModel(WorldBinding binding) {
      this.binding = binding;
      carsSkinModels = binding.cars.Select(c => new CarsSkinModel(c)).ToImmutableArray();
    }

    /// <summary>
    /// The cars in the order of their titles.
    /// </summary>
    public ImmutableArray<CarsSkinModel> getSortedCarsSkinModels() =>
      carsSkinModels.OrderBy(c => c.prefab.iapData.defaultLanguageListing.title, System.StringComparer.Ordinal).ToImmutableArray();

    public int getCompletedAchievements(LevelId levelId) =>
      PrefVal.player.integer($"{binding.prefix}|completed|{levelId.index}", 0).read;
  }

  /// <summary>
  /// A car of a world. Each car keeps its own unlock state, which starts as its prefab says.
  /// </summary>
  public class CarsSkinModel {
    public readonly BaseCar prefab;
    public readonly IRxRef<bool> isUnlocked;

    public CarsSkinModel(BaseCar prefab) {
      this.prefab = prefab;
      isUnlocked = new RxRef<bool>(prefab.unlockedAtStart);
    }

    public override string ToString() => $"{nameof(CarsSkinModel)}[{prefab.iapData.androidSku}, unlocked: {isUnlocked.value}]";
  }

  public struct LevelId : System.IEquatable<LevelId> {
    public readonly int index;

    public LevelId(int index) { this.index = index; }

    public bool Equals(LevelId other) => index == other.index;
    public override bool Equals(object obj) => obj is LevelId && Equals((LevelId) obj);
    public override int GetHashCode() => index;
    public override string ToString() => $"Level {index + 1}";
  }
}
