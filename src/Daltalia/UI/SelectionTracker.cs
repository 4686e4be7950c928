/*
 * Keeps a selection list. Reading returns the live list, and assigning replaces its contents.
 */
using System.Collections.Generic;

namespace Daltalia.UI
{
	public class SelectionTracker<TItem> where TItem: class
	{
		protected readonly List<TItem> selection = new List<TItem>();

		public IEnumerable<TItem> Selection 
		{
			get	{ return selection; }
			set {
				// Copying first lets Selection = Selection work, since clearing before copying
				// would empty the very list being read.
				var items = new List<TItem>(value);
				selection.Clear();
				selection.AddRange(items);
			}
		}
	}
}
