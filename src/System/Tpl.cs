/*
 * Defines Tpl<P1>, a one-element tuple with value equality, ordering and helpers that apply a
 * function to its element or grow it into a two-element Tpl. Equality and hashing go through
 * EqComparer<P1>.Default, ordering through Comparer<P1>.Default, and every operator defers to
 * Equals or CompareTo.
 */
using System;
using Smooth.Collections;

namespace System {
    [Serializable] public struct Tpl<P1> : IComparable<Tpl<P1>>, IEquatable<Tpl<P1>> {
        public readonly P1 _1;
        
        public Tpl(P1 p1) { _1 = p1; }
        
        public void ua(Act<P1> f) { f(_1); }
        public R ua<R>(Fn<P1, R> f) { return f(_1); }

        /// <summary>
        /// add puts the new value second and unshift puts it first, so Tpl(1).add(2) is (1, 2) and
        /// Tpl(1).unshift(2) is (2, 1).
        /// </summary>
        public Tpl<P1, P2> add<P2>(P2 a) { return new Tpl<P1, P2>(_1, a); }
        public Tpl<P2, P1> unshift<P2>(P2 a) { return new Tpl<P2, P1>(a, _1); }
        

        public override string ToString() { return String.Format("({0})", _1); }

        /// <summary>
        /// Only an object that is a Tpl&lt;P1&gt; can be equal; anything else, null included, gives
        /// false.
        /// </summary>
        public override bool Equals(object o) { return o is Tpl<P1> && Equals((Tpl<P1>) o); }
        public bool Equals(Tpl<P1> t) { return EqComparer<P1>.Default.Equals(_1, t._1); }
        
        /// <summary>
        /// Seeded with 17 and multiplied by 29 before the element's hash is added: an element hash
        /// of 5 gives 17 * 29 + 5 = 498. Overflow wraps unless checked arithmetic is enabled.
        /// </summary>
        public override int GetHashCode() {
            var hashCode = 17;

            hashCode = hashCode * 29 + EqComparer<P1>.Default.GetHashCode(_1);

            return hashCode;
        }

        public int CompareTo(Tpl<P1> other) {
            return Comparer<P1>.Default.Compare(_1, other._1);
        }

        public static bool operator ==(Tpl<P1> lhs, Tpl<P1> rhs) { return lhs.Equals(rhs);  }
        public static bool operator !=(Tpl<P1> lhs, Tpl<P1> rhs) { return !lhs.Equals(rhs);  }
        public static bool operator >(Tpl<P1> lhs, Tpl<P1> rhs) {
            return lhs.CompareTo(rhs) > 0;
        }
        public static bool operator <(Tpl<P1> lhs, Tpl<P1> rhs) {
            return lhs.CompareTo(rhs) < 0;
        }
        public static bool operator >=(Tpl<P1> lhs, Tpl<P1> rhs) {
            return lhs.CompareTo(rhs) >= 0;
        }
        public static bool operator <=(Tpl<P1> lhs, Tpl<P1> rhs) {
            return lhs.CompareTo(rhs) <= 0;
        }
    }
}
