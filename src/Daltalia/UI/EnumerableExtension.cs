/*
 * Finds an item's neighbour in a sequence of reference items with optional wraparound. Both
 * methods snapshot the sequence, locate the item with IndexOf, and return null for an empty
 * sequence. A null item or one that is not in the sequence yields the first element.
 */
using System.Collections.Generic;
using System.Linq;

namespace Daltalia.UI
{
    /// <summary>
    /// helper extension methods for work with uikit lists
    /// </summary>
    public static class EnumerableExtension
    {
        public static T GetNextItem<T>(this IEnumerable<T> container, T item, bool looped) where T : class
        {
            var items = container.ToArray();
            if (items.Length == 0)
                return null;

            var index = item == null
                ? -1
                : System.Array.IndexOf(items, item);

            if (index == -1)
                return items[0];

            // With 3 items, index 2 becomes 3. That gives items[0] when looped and null otherwise.
            if ((index += 1) >= items.Length)
                return looped ? items[0] : null;

            if (index < items.Length && index >= 0)
                return items[index];

            return null;
        }
        public static T GetPreviousItem<T>(this IEnumerable<T> container, T item, bool looped) where T : class
        {
            var items = container.ToArray();
            if (items.Length == 0)
                return null;

            var index = item == null
                ? -1
                : System.Array.IndexOf(items, item);

            if (index == -1)
                return items[0];

            // Index 0 becomes -1. That gives the last item when looped and null otherwise.
            if ((index -= 1) < 0)
                return looped ? items[items.Length - 1] : null;

            if (index < items.Length && index >= 0)
                return items[index];

            return null;
        }
    }
}
