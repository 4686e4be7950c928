/*
 * Adds a ForEach that runs an action on each key of a CustomSortedList in sort order.
 */
using System;

namespace Daltalia.Misc
{
	public static class MiscExtensions
	{
		public static void ForEach< TKey, TSortValue >( this CustomSortedList< TKey, TSortValue > customSortedList, Action< TKey > action )
		{
			foreach( var key in customSortedList )
				action( key );
		}
	}
}
