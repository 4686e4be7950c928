/*
 * Shared settings: the chosen GamePlayType, the weapon menu scene name and a finished flag.
 */
namespace Talrevan.StateSystem
{
    public interface GameSettings
    {
        GamePlayType gamePlayType { get; set; }
        string WeaponMenuSceneName { get; set; }
        bool IsGameFinished { get; set; }
    }
}
