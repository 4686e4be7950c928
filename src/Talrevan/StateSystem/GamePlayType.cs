namespace Talrevan.StateSystem
{
    /// <summary>
    /// What the game scene plays. None, the default of the settings, means no mode was chosen.
    /// Scenes store it as a number, so the order stays fixed.
    /// </summary>
    public enum GamePlayType
    {
        None,
        Tutorial,
        Show,
        Assemble,
        Dissasemble,
        DemoAssemble,
        DemoDissasemble,
        GameAssemble,
        GameDissasemble
    }
}
