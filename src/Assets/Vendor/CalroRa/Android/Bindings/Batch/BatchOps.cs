namespace com.beltelor.CalroRa.Android.Bindings.Batch {
  // The Batch SDK operations the game calls.
  public interface BatchOps {
    void redeemCode(string code);
  }
}
