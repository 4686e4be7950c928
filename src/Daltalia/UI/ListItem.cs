/*
 * Declares a named list item; the internal interface adds selection marking.
 */
namespace Daltalia.UI
{
    public interface ListItem
    {
        string Name { get; }
    }

    public interface ListItemInternal : ListItem
    {
        void SetSelected(bool selected);
    }
}
