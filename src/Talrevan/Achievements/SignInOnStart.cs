/*
 * Signs in through AchievementsManager as soon as its object wakes.
 */
using UnityEngine;

namespace Talrevan.Achievements
{
    public class SignInOnStart : MonoBehaviour
    {
        void Awake()
        {
            AchievementsManager.SignIn();
        }
    }
}
