// Stand-in for Smooth.Pools and Smooth.Collections (Smooth.Foundations).
using System.Collections.Generic;

namespace Smooth.Pools {
  public class Pool<T> {
    readonly System.Func<T> create;
    readonly System.Action<T> reset;
    readonly Stack<T> free = new Stack<T>();
    public Pool(System.Func<T> create, System.Action<T> reset) { this.create = create; this.reset = reset; }
    // Hands out a released value when there is one, else a new one.
    public T Borrow() => free.Count > 0 ? free.Pop() : create();
    public void Release(T value) { reset(value); free.Push(value); }
  }

  public static class ListPool<T> {
    public static Pool<List<T>> Instance { get; } = new Pool<List<T>>(() => new List<T>(), l => l.Clear());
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
