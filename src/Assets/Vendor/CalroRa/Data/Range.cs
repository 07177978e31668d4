/*
 * Range(5, 4) yields nothing, since the loop starts past to. GetEnumerator lets foreach count
 * through it.
 */
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Data {
  // Inclusive on both ends: Range(8, 11) gives 8, 9, 10, 11.
  public struct Range {
    public readonly int from, to;

    public Range(int from, int to) {
      this.from = from;
      this.to = to;
    }

    public IEnumerator<int> GetEnumerator() {
      for (var i = from; i <= to; i++) yield return i;
    }

    public override string ToString() => $"Range({from}..{to})";
  }
}
