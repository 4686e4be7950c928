/*
 * Sends the visitor's yes or no answer as an analytics event in category WantNewWeapons, with
 * action True or False.
 */
using UnityEngine;

public class StatsUI : MonoBehaviour {

	public void OnClickYes() {
		SendResult(true);
	}

	public void OnClickNo() {
		SendResult(false);
	}

	void SendResult(bool result) {
		GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder().SetEventCategory("WantNewWeapons").SetEventAction(result.ToString()));
		Debug.LogWarning(result + " sent");
	}

}
