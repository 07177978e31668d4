namespace com.beltelor.CalroRa.Components.Interfaces {
  // Marks objects that want an Update call each frame.
  public interface IMB_Update {
    void Update();
  }
}
