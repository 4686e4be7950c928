/*
 * Lazily created singleton that remembers the TargetInfo most recently passed in, so other code
 * can read the current target.
 */
using UnityEngine;

public class TargetInfoManager
{
    static TargetInfoManager instance = null;
    TargetInfo currentTargetInfo;

    public static TargetInfoManager Instance {
        get {
            // Created on first access and never replaced afterwards.
            if (instance == null)
            {
                instance = new TargetInfoManager();
            }
            return instance;
        }
    }

    public void SetCurrentTargetInfo()
    {

    }

    public void SetCurrentTargetInfo(TargetInfo info)
    {
        currentTargetInfo = info;
    }

    /// <summary>
    /// Returns null until SetCurrentTargetInfo(info) has been called.
    /// </summary>
    public TargetInfo GetCurrentTargetInfo()
    {
        return currentTargetInfo;
    }
}
