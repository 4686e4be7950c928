/*
 * Spawns a bullet at ShootingSource's position and rotation. Its speed comes from the input field
 * when the text parses as an integer, and from BulletSpeed otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan.InfoMode
{
	public class InfoModeBullerShooter : MonoBehaviour
	{
		public Transform BulletToSpawn;
		public Transform ShootingSource;
        public InputField BulletSpeedInput;
        public int BulletSpeed = 750;

		public void Shoot()
		{
			Transform bullet = Instantiate(BulletToSpawn, ShootingSource.position, ShootingSource.rotation) as Transform;
            var flyBullet = bullet.GetComponent<InfoModeFlyingBullet>();

            int inputSpeed;
            // Empty or non-numeric text such as "fast" falls back to BulletSpeed, which defaults
            // to 750.
            if (BulletSpeedInput != null && int.TryParse(BulletSpeedInput.text, out inputSpeed))
            {
                flyBullet.Speed = inputSpeed;
            }
            else
            {
                flyBullet.Speed = BulletSpeed;
            }
		}
	}
}
