/*
 * Two empty interfaces nested in Touches, both extending TouchesManagerBase unchanged.
 */
namespace Daltalia.Input
{
    public static partial class Touches
    {
        public interface TouchesManager : TouchesManagerBase
        {
        }

        public interface TouchesSubManager : TouchesManagerBase
        {
        }
    }
}
