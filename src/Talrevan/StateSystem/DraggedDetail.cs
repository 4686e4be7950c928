using UnityEngine;

namespace Talrevan.StateSystem
{
    /// <summary>
    /// A part the player can drag: it follows the cursor's move in the world.
    /// </summary>
    public class DraggedDetail : MonoBehaviour
    {
        public void DragAction(Vector3 delta)
        {
            transform.position += delta;
        }
    }
}
