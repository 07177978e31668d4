namespace com.beltelor.CalroRa {
  // A WWW request that finished with an error.
  public class WWWError {
    public readonly UnityEngine.WWW www;
    public readonly string error;

    public WWWError(UnityEngine.WWW www) {
      this.www = www;
      error = www.error;
    }

    public override string ToString() => $"WWWError[{www.url}: {error}]";
  }
}
