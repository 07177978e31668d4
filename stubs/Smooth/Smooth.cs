// Stand-in for Smooth.Pools and Smooth.Collections (Smooth.Foundations).
using System.Collections.Generic;

namespace Smooth.Pools {
  public class Pool<T> {
    readonly System.Func<T> create;
    public Pool(System.Func<T> create) { this.create = create; }
    // Nothing is given back to the pool here, so each borrow creates a new value.
    public T Borrow() => create();
  }

  public static class ListPool<T> {
    public static Pool<List<T>> Instance { get; } = new Pool<List<T>>(() => new List<T>());
  }
}

namespace Smooth.Collections {
  public static class EqComparer<T> {
    public static IEqualityComparer<T> Default => EqualityComparer<T>.Default;
  }

  public static class Comparer<T> {
    public static IComparer<T> Default => System.Collections.Generic.Comparer<T>.Default;
  }
}
