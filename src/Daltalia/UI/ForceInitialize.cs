/*
 * At Start, briefly activates an inactive Target and then deactivates it again, so its Awake and
 * OnEnable run.
 */
using UnityEngine;

namespace Daltalia.UI
{
	public class ForceInitialize : MonoBehaviour
	{
		public GameObject Target;

		void Start()
		{
			if (Target == null || Target.activeSelf) return;

			Target.SetActive(true);
			Target.SetActive(false);
		}
	}
}
