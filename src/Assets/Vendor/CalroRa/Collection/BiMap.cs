/*
 * Keeps a dictionary each way and changes them together. Add checks both sides before it adds to
 * either, so a rejected pair leaves both unchanged. Enumeration follows the A-to-B dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Collection {
  // A one to one map, looked up from either side.
  public class BiMap<A, B> : IEnumerable<KeyValuePair<A, B>> {
    readonly Dictionary<A, B> ab = new Dictionary<A, B>();
    readonly Dictionary<B, A> ba = new Dictionary<B, A>();

    public void Add(A a, B b) {
      if (ab.ContainsKey(a)) throw new ArgumentException($"BiMap already has key {a}");
      if (ba.ContainsKey(b)) throw new ArgumentException($"BiMap already has value {b}");
      ab.Add(a, b);
      ba.Add(b, a);
    }

    public B this[A a] => ab[a];
    public A this[B b] => ba[b];

    public IEnumerator<KeyValuePair<A, B>> GetEnumerator() => ab.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
