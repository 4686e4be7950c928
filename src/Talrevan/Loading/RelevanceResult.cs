/*
 * Three result values, Okay, Fail and Error, in this order.
 */
namespace Talrevan.Loading
{
    public enum RelevanceResult
    {
        Okay,
        Fail,
        Error
    }
}
