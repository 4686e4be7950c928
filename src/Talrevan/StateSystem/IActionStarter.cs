namespace Talrevan.StateSystem
{
    /// <summary>
    /// What an action asks of the object that orders the actions.
    /// </summary>
    public interface IActionStarter
    {
        void OnTap(BasicAction action);
        void PlayForwardAnimation();
        void PlayBackwardAnimation();
    }
}
