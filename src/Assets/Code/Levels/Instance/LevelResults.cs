namespace Assets.Code.Levels.Instance {
  public struct LevelCompletedData {
    public readonly int achievementsCompleted;
    public readonly int coinsWon;

    public LevelCompletedData(int achievementsCompleted, int coinsWon) {
      this.achievementsCompleted = achievementsCompleted;
      this.coinsWon = coinsWon;
    }

    public override string ToString() => $"achievements: {achievementsCompleted}, coins won: {coinsWon}";
  }

  public struct AdvancedLevelResult {
    public readonly int fuelLeft;

    public AdvancedLevelResult(int fuelLeft) { this.fuelLeft = fuelLeft; }

    public override string ToString() => $"fuel left: {fuelLeft}";
  }
}
