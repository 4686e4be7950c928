/*
 * Connects child quality toggles to the quality manager: every child item is subscribed, the one
 * named like the current preset is switched on, and any toggle turned on applies its preset.
 */
using System.Linq;
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.UI;
using Daltalia;
using Daltalia.DependencyInjection;

public class GUIQualitySettings : MonoBehaviourInject
{
	[Inject]
    private readonly QualitySettingsManager qualitySettingsManager;

    void Start()
	{
        string qName = qualitySettingsManager.CurrentPresetName;

        var items = GetComponentsInChildren<GUIQualityItem>();
		foreach( var i in items )
		{
			i.onChangeEvent += OnChangeValue;
		}

		GUIQualityItem qualityItem = items.FirstOrDefault( iter => iter.qualityName == qName );
		// If no item matches, qualityItem is null and this line throws.
		qualityItem.GetComponent<Toggle>().isOn = true;
	}

    public void OnChangeValue( GUIQualityItem item, bool val )
    {
        if( val )
            qualitySettingsManager.SetQuality( item.qualityName );
    }
}
