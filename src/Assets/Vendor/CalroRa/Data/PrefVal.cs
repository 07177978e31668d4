/*
 * Gives typed access to PlayerPrefs keys through reader and writer functions, saving after every
 * write. toRxRef starts an RxRef from the stored value and writes each later change back.
 */
using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace com.beltelor.CalroRa.Data {
  public static class PrefVal {
    public static readonly PrefValStorage player = new PrefValStorage();

    // Each change of the RxRef is written through to the pref.
    public static RxRef<A> toRxRef<A>(this PrefVal<A> pref) {
      var rx = new RxRef<A>(pref.read);
      var first = true;
      // Subscribing delivers the current value at once; the flag skips that first call, so the
      // stored value is not written back unchanged.
      rx.subscribe(a => { if (first) first = false; else pref.write(a); });
      return rx;
    }
  }

  // Values kept in the engine's PlayerPrefs.
  public class PrefValStorage {
    /// <summary>
    /// A missing key reads as defaultValue.
    /// </summary>
    public PrefVal<int> integer(string key, int defaultValue) =>
      new PrefVal<int>(() => PlayerPrefs.GetInt(key, defaultValue), v => PlayerPrefs.SetInt(key, v));

    public PrefVal<string> str(string key, string defaultValue) =>
      new PrefVal<string>(() => PlayerPrefs.GetString(key, defaultValue), v => PlayerPrefs.SetString(key, v));
  }

  public class PrefVal<A> {
    readonly Fn<A> reader;
    readonly Act<A> writer;

    public PrefVal(Fn<A> reader, Act<A> writer) {
      this.reader = reader;
      this.writer = writer;
    }

    public A read => reader();

    // Persists at once.
    public void write(A a) {
      writer(a);
      PlayerPrefs.Save();
    }
  }
}
