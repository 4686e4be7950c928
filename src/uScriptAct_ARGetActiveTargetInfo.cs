/*
 * Action node that fills its title and text outputs by localizing two shared global values through
 * the injected localization service, while Out always reports true so the graph continues.
 */
using Daltalia.DependencyInjection;
using Daltalia.Localization;
using Talrevan.Sharing;

[NodePath("Actions/AR")]
[FriendlyName("Get Active Target Info")]
public class uScriptAct_ARGetActiveTargetInfo : uScriptLogicInject
{
    /// <summary>
    /// Filled by the injection framework and must be set before In runs, because In dereferences it
    /// without a check.
    /// </summary>
    [Inject]
    private readonly Localization localization;

    public bool Out
    {
        get
        {
            return true;
        }
    }

    public void In(out string title, out string text)
    {
        title = string.Empty;
        text = string.Empty;
        var targetInfo = TargetInfoManager.Instance.GetCurrentTargetInfo();
        title = localization.Localize(GlobalShareValues.Topic);
        text = localization.Localize(GlobalShareValues.Text);
    }
}
