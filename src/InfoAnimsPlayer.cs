/*
 * Button handlers that play the "shot" or "charge" clip on the assigned Animation.
 */
using UnityEngine;

public class InfoAnimsPlayer : MonoBehaviour
{
    public Animation Anim;

    private string shootAnimName = "shot";
    private string chargeAnimName = "charge";

    public void ShootClick ()
    {
        Anim.Play(shootAnimName);
    }

    public void ChargeClick ()
    {
        Anim.Play(chargeAnimName);
    }
}
