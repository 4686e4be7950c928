/*
 * Plain storage behind GameSettings: the current gameplay mode, the scene to return to from a
 * weapon scene, and a finished flag. Each one is a settable auto-property with no checks.
 */
namespace Talrevan.StateSystem
{
    public class GameSettingsImpletementation : GameSettings
    {
        public GamePlayType gamePlayType
        {
            get;
            set;
        }
        public string WeaponMenuSceneName
        {
            get;
            set;
        }
        public bool IsGameFinished
        {
            get;
            set;
        }
    }
}
