/*
 * Button handlers that forward to HelpStarter.Instance and do nothing when no HelpStarter instance
 * exists.
 */
using UnityEngine;

public class HelpClick : MonoBehaviour
{
    public void OnShowDefaultHelp()
    {
        if (HelpStarter.Instance)
        {
            HelpStarter.Instance.ShowDefaultHelp();
        }
    }

    public void OnHelpFirstActivate(string helpName)
    {
        if (HelpStarter.Instance)
        {
            HelpStarter.Instance.HelpFirstActivate(helpName);
        }
    }
}
