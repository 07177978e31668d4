using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace com.beltelor.CalroRa.Collection {
  // Emits each item `count` times, in list order, wrapping around for ever.
  public class CarouselEmitter<A> {
    static readonly Random rng = new Random();

    public readonly ImmutableArray<Tpl<A, int>> itemsWithCounts;

    public CarouselEmitter(IEnumerable<Tpl<A, int>> itemsWithCounts) {
      this.itemsWithCounts = itemsWithCounts.ToImmutableArray();
    }

    // startIndex counts items (modulo their number). Ends at once if nothing would be emitted.
    public IEnumerator<A> GetEnumerator(int startIndex) {
      var n = itemsWithCounts.Length;
      if (!itemsWithCounts.Any(t => t._2 > 0)) yield break;
      for (var i = (startIndex % n + n) % n; ; i = (i + 1) % n)
        for (var c = 0; c < itemsWithCounts[i]._2; c++) yield return itemsWithCounts[i]._1;
    }

    public IEnumerator<A> GetRandomSkipEnumerator() => GetEnumerator(rng.Next(Math.Max(itemsWithCounts.Length, 1)));
  }
}
