/*
 * Implements RelevanceManager by creating a GameObject with a RelevanceChecker, because the
 * checker needs a MonoBehaviour to run coroutines. DontDestroyOnLoad keeps that object across
 * scene loads. Results are forwarded through OnCheckFinish. Every check shares this single
 * delegate, so subscribers must filter by asset id.
 */
using UnityEngine;

namespace Talrevan.Loading
{
    public class RelevanceManagerImplementation : RelevanceManager
    {
        public RelevanceManagerImplementation()
        {
            InitMonoBehaviour();
        }        
        public RelevanceChecker._checkedDelegate OnCheckFinish { get; set; }
        private void InitMonoBehaviour()
        {
            var newObject = new GameObject();
            newObject.name = "Revelance Manager";
            checker = newObject.AddComponent<RelevanceChecker>();
            Object.DontDestroyOnLoad(newObject);
            checker.OnCheckFinish += CheckFinish;
        }
        private void CheckFinish(RelevanceResult result, string AssetId)
        {
            // When nobody is subscribed, the result is dropped.
            if (OnCheckFinish != null)
            {
                OnCheckFinish(result,AssetId);
            }
        }
        private RelevanceChecker checker;
        public void StartCheck(string descUrl, string savingPath, string assetId)
        {
            checker.StartCheck(descUrl, savingPath,assetId);
        }
    }
}
