/*
 * Shows or hides the bullet's GameObject through SetActive.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
    public class Bullet : MonoBehaviour
    {
        public void HideMe()
        {
            gameObject.SetActive(false);
        }
        public void ShowMe()
        {
            gameObject.SetActive(true);
        }
    }
}
