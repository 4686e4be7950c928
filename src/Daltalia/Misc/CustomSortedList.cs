/*
 * Stores key/sort-value pairs in a List kept in ascending order of the sort value. Enumeration
 * yields only the keys, in that order, through a struct enumerator that foreach can use without
 * allocating. Insertion finds its place by binary search on the sort value alone. Lookups and
 * removals by key are linear scans. Duplicate keys are not rejected. The enumerator reads the live
 * list by index and has no change check, so altering the list during enumeration shifts which
 * items are visited instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Daltalia.Misc
{
    public class CustomSortedList<TKey, TSortValue> : IEnumerable<TKey>
    {
        public const int InvalidIndex = -1;

        /// <summary>
        /// Invariant: ordered by Value ascending under Comparer&lt;TSortValue&gt;.Default; only Add
        /// inserts, so the order holds.
        /// </summary>
        private readonly List<KeyValuePair<TKey, TSortValue>> items = new List<KeyValuePair<TKey, TSortValue>>();

        public int Count { get { return items.Count; } }

        private static readonly SortValueComarer sortValueComarer = new SortValueComarer();

        [Serializable]
        public struct KeysEnumerator : IEnumerator<TKey>, IDisposable, IEnumerator
        {
            private readonly CustomSortedList<TKey, TSortValue> sortedList;
            private int index;
            private TKey current;

            public KeysEnumerator(CustomSortedList<TKey, TSortValue> sortedList)
            {
                this.sortedList = sortedList;
                this.index = 0;
                this.current = default(TKey);
            }


            public void Dispose()
            {
            }

            /// <summary>
            /// The uint cast folds a negative index into the same bounds test.
            /// </summary>
            public bool MoveNext()
            {
                if ((uint) index < (uint) sortedList.items.Count)
                {
                    current = sortedList.items[index].Key;
                    index++;
                    return true;
                }
                return MoveNextRare();
            }

            /// <summary>
            /// Parks the index at Count+1, so the non-generic Current can tell "after the end" from
            /// "before the start" (index 0).
            /// </summary>
            private bool MoveNextRare()
            {
                index = sortedList.items.Count + 1;
                current = default(TKey);
                return false;
            }

            /// <summary>
            /// Returns default(TKey) before the first MoveNext and after the last, instead of
            /// throwing.
            /// </summary>
            public TKey Current
            {
                get
                {
                    return current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    // Uses the list's current Count, so if items were added after enumeration
                    // finished, this test may no longer match the parked index.
                    if ((index == 0) || (index == sortedList.Count + 1))
                    {
                        throw new InvalidOperationException();
                    }
                    return Current;
                }
            }

            void IEnumerator.Reset()
            {
                index = 0;
                current = default(TKey);
            }
        }

        public void Add(TKey item, TSortValue sortValue)
        {
            var pair = new KeyValuePair<TKey, TSortValue>(item, sortValue);
            // List.BinarySearch returns the bitwise complement of the insertion point when no
            // equal value exists. When equal values exist it returns one of them, so equal
            // priorities are not guaranteed to keep insertion order.
            var index = items.BinarySearch(pair, sortValueComarer);
            if (index < 0)
            {
                // Equivalent to ~index. Example: values [1,3,5] with 4 added gives BinarySearch
                // -3, so index 2 and the list becomes [1,3,4,5].
                index = -index - 1;
            }
            items.Insert(index, pair);
        }

        private class SortValueComarer : IComparer<KeyValuePair<TKey, TSortValue>>
        {
            /// <summary>
            /// Compares sort values only, so keys need no ordering of their own.
            /// </summary>
            public int Compare(KeyValuePair<TKey, TSortValue> x, KeyValuePair<TKey, TSortValue> y)
            {
                return Comparer<TSortValue>.Default.Compare(x.Value, y.Value);
            }
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(TKey item)
        {
            return FindIndex(item) != InvalidIndex;
        }

        /// <summary>
        /// A linear scan that calls the stored key's own Equals, unlike FindIndex, which uses
        /// EqualityComparer&lt;TKey&gt;.Default.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            foreach (var pair in items)
            {
                if( pair.Key.Equals( key ) )
                    return true;
            }

            return false;
        }

        public bool ContainsValue(TSortValue sortValue)
        {
            foreach (var pair in items)
            {
                if( pair.Value.Equals( sortValue ) )
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A linear scan in sort order; with duplicate keys it returns the first occurrence.
        /// </summary>
        public int FindIndex( TKey item )
        {
            var currentIndex = 0;
            foreach (var pair in items)
            {
                if( EqualityComparer< TKey >.Default.Equals( pair.Key, item ) )
                    return currentIndex;

                currentIndex++;
            }

            return InvalidIndex;
        }

        public KeysEnumerator GetEnumerator()
        {
            return new KeysEnumerator(this);
        }

        /// <summary>
        /// Removes only the first matching entry; removing from a sorted list keeps it sorted.
        /// </summary>
        public bool RemoveItem(TKey item)
        {
            var itemIndex = FindIndex(item);
            if (itemIndex == InvalidIndex)
            {
                return false;
            }
            items.RemoveAt(itemIndex);
            return true;
        }

        IEnumerator<TKey> IEnumerable<TKey>.GetEnumerator()
        {
            return new KeysEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new KeysEnumerator(this);
        }
    }
}
