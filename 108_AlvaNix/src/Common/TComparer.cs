/*
 * Adapts a comparison delegate to IComparer, so a lambda can drive sorting, and Compare returns
 * whatever the delegate returns.
 */
using System;
using System.Collections.Generic;
using AlvaNix.BrDbo;

namespace AlvaNix.Common
{
    public class TComparer<TValue> : IComparer<TValue>
    {
        private Func<TValue, TValue, int> _compareFunc;

        public TComparer(Func<TValue, TValue, int> compareFunc)
        {
            _compareFunc = compareFunc;
        }

        public int Compare(TValue x, TValue y)
        {
            return _compareFunc(x, y);
        }
    }
}
