/*
 * Lets an object other than the state machine receive calls by name and forward each one to the
 * same-named method of the assigned machine. The machine must be set in the inspector, since
 * nothing checks it for null.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
	public class StateMachineEventsHelper : MonoBehaviour {
		public InfoModeStateMachine machine;

		public void SpawnBullets() {
			machine.SpawnBullets();
		}

		public void SpawnShoot() {
			machine.SpawnShoot();
		}

		public void PlayShootSound() {
			machine.PlayShootSound();
		}

		public void CompleteReload() {
			machine.CompleteReload();
		}

		public void PlayDetachSound() {
			machine.PlayDetachSound();
		}

		public void SpeedEvent() {
			machine.SpeedEvent();
		}

		public void PlayAccessionSound() {
			machine.PlayAccessionSound();
		}

		public void PlayCapsulSound() {
			machine.PlayCapsulSound();
		}

		public void PlayTrombovkaSound() {
			machine.PlayTrombovkaSound();
		}

		public void PlayRotateSound() {
			machine.PlayRotateSound();
		}

		public void PlayInsertSound() {
			machine.PlayInsertSound();
		}

		public void PlayBoltSound() {
			machine.PlayBoltSound();
		}
	}
}
