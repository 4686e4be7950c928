/*
 * Keeps items in a List sorted by a comparer built from the TComparer type, and exposes only
 * operations that preserve that order: sorted Add, read-only indexing, Count, Clear, enumeration
 * and removal. RemoveItem finds items with List.Remove, which uses default equality rather than
 * the comparer.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.Misc
{
// Hides List generic methods, that can brake sorting order
	public class SimpleSortedList< TItem, TComparer > where TComparer : System.Collections.Generic.Comparer<TItem>, new()
	{
		readonly TComparer comparer = new TComparer();
		readonly List< TItem > items = new List<TItem>();

		public void Add( TItem item )
		{
			var index = items.BinarySearch( item, comparer );
			// ~index turns BinarySearch's miss result into the insertion point. Example: [2,4]
			// with 3 added gives ~1, so 3 goes to index 1.
			if( index < 0 )
				index = ~index;
			items.Insert( index, item );
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TItem this[ int index ]
		{
			get { return items[ index ]; }
		}

		public void Clear()
		{
			items.Clear();
		}

		public IEnumerator< TItem > GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public Boolean RemoveItem( TItem item )
		{
			var removed = items.Remove( item );
			return removed;
		}
	}
}
