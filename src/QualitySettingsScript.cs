/*
 * An empty component with no fields and an empty Start.
 */
using UnityEngine;

public class QualitySettingsScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
}
