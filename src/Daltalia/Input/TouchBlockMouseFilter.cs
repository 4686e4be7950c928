/*
 * Declares a filter that is switched on or off through Active.
 */
namespace Daltalia.Input
{
    public interface TouchBlockMouseFilter
    {
        bool Active { get; set; }
    }
}
