/*
 * Picks the default help by gameplay type: assemble, disassemble and their demo variants use
 * "helpAssm", and all other types use "helpGame".
 */
using Talrevan.StateSystem;
using Daltalia.DependencyInjection;

public class HelpStarterGameScene : HelpStarter
{
    GamePlayType gameType;

    [Inject]
    readonly GameSettings settings;

    protected override void Start()
    {
        // Must be set before base.Start, which reads DefaultHelpName.
        gameType = settings.gamePlayType;
        base.Start();
    }

    protected override string DefaultHelpName
    {
        get {
            if (gameType == GamePlayType.Assemble || gameType == GamePlayType.Dissasemble
                || gameType == GamePlayType.DemoAssemble || gameType == GamePlayType.DemoDissasemble) {
                return "helpAssm";
            } else {
                return "helpGame";
            }
        }
    }
}
