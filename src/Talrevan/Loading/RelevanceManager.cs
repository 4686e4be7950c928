/*
 * Starts a check for one asset; OnCheckFinish holds the callback.
 */
namespace Talrevan.Loading
{
    public interface RelevanceManager
    {
        RelevanceChecker._checkedDelegate OnCheckFinish { get; set; }
        void StartCheck(string descUrl, string savingPath, string assetId);
    }
}
