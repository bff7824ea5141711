/*
 * Fixed-size array indexed from an arbitrary lower bound to an upper bound, both inclusive; each
 * index is shifted by the lower bound into a zero-based backing array. Resize moves the array to
 * new bounds and keeps the values at indexes that both ranges share. Enumeration yields the values
 * in index order, starting at the lower bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.Common
{
    public class BoundArray<TValue> : System.Collections.Generic.IEnumerable<TValue>
    {
        int _lowerBound;
        int _upperBound;
        TValue[] _values;

        /// <summary>
        /// Bounds are inclusive: (3, 5) gives three slots for indexes 3, 4 and 5, and equal bounds
        /// give one slot.
        /// </summary>
        public BoundArray(int lowerBound, int upperBound)
        {
            if (lowerBound > upperBound) throw new ArgumentOutOfRangeException(String.Format("Lower bound of {0} greater than upperbound of {1}.", lowerBound, upperBound));
            _lowerBound = lowerBound;
            _upperBound = upperBound;

            int nLength = 1 + _upperBound - _lowerBound;
            _values = new TValue[nLength];
        }

        public TValue this[int idx]
        {
            // Index 3 in a (3, 5) array reads slot 0; an index outside the bounds throws
            // IndexOutOfRangeException from the backing array.
            get {return _values[idx - _lowerBound];}
            set {_values[idx - _lowerBound] = value;}
        }

        /// <summary>
        /// A null argument keeps the current bound. Values stay with their index, not their slot:
        /// new indexes get default(TValue), and values at indexes outside the new range are lost.
        /// </summary>
        public void Resize(int? lowerBoundIn, int? upperBoundIn)
        {
            int lowerBoundNew = lowerBoundIn.HasValue ? lowerBoundIn.Value : _lowerBound;
            int upperBoundNew = upperBoundIn.HasValue ? upperBoundIn.Value : _upperBound;
            if (lowerBoundNew > upperBoundNew) throw new ArgumentOutOfRangeException(String.Format("Lower bound of {0} greater than upperbound of {1}.", lowerBoundNew, upperBoundNew));
            TValue[] valueNew = new TValue[1 + upperBoundNew - lowerBoundNew];
            // Old slot i holds index i plus the old lower bound, which is slot i + nShift in the
            // new array. Example: resizing (3, 5) to (4, 8) gives nShift -1, idxStart 1 and idxEnd
            // min(2, 5) = 2, so old slots 1 and 2 (indexes 4 and 5) move to new slots 0 and 1.
            int nShift = _lowerBound - lowerBoundNew;
            // idxStart and idxEnd clip the loop to old slots whose shifted position falls inside
            // the new array; when the ranges do not overlap, idxStart exceeds idxEnd and nothing
            // is copied.
            int idxStart = Math.Max(0, -nShift);
            int idxEnd = Math.Min(_upperBound - _lowerBound, upperBoundNew - lowerBoundNew - nShift);
            for (int i = idxStart; i <= idxEnd; i++)
            {
                int j = i + nShift;
                valueNew[j] = _values[i];
            }
            _lowerBound = lowerBoundNew;
            _upperBound = upperBoundNew;
            _values = valueNew;
        }

        public int LowerBound
        {
            get { return _lowerBound; }
        }

        public int UpperBound
        {
            get { return _upperBound; }
        }

        #region IEnumerable<TValue> Members
        /// <summary>
        /// Yields in backing-array order, which is index order from LowerBound upward.
        /// </summary>
        public IEnumerator<TValue> GetEnumerator()
        {
            foreach (TValue value in _values)
            {
                yield return value;
            }
        }

        #endregion

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        #endregion
    }
}
