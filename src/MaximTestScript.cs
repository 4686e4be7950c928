/*
 * Loops a shooting animation together with three ammunition clips in turn, playing both at a speed
 * picked from SpeedValues, and lets a click step to the next speed and show it in a Text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MaximTestScript : MonoBehaviour 
{

	public Animation Maxim;
	public Animation Amunition;

	public float[] SpeedValues;

	private int currentValueId = 0;

	public Text text;
	
	void Start () 
	{
		StartCoroutine(CoolAnims());
	}

	IEnumerator CoolAnims()
	{
		while(true)
		{
			PlayMaxis("Automatic_Shooting");
			PlayAmuntion("4");

			// Waits until the ammunition clip ends before restarting the shooting clip with the
			// next ammunition clip, so the ammunition animation sets the pace.
			while(Amunition.IsPlaying("4"))
			{
				yield return null;
			}

			PlayMaxis("Automatic_Shooting");
			PlayAmuntion("5");

			while(Amunition.IsPlaying("5"))
			{
				yield return null;
			}

			PlayMaxis("Automatic_Shooting");
			PlayAmuntion("6");

			while(Amunition.IsPlaying("6"))
			{
				yield return null;
			}


		}
	}

	private void PlayMaxis (string name)
	{
		Maxim.clip = Maxim[name].clip;
		// Speed is read at play time, so a click changes the speed from the next clip on, not the
		// one playing.
		Maxim[name].speed = SpeedValues[currentValueId];
		Maxim.Play();
	}

	private void PlayAmuntion (string name)
	{
		Amunition.clip = Amunition[name].clip;
		Amunition[name].speed = SpeedValues[currentValueId];
		Amunition.Play();
	}

	public void OnClick ()
	{
		SetNextValue();
	}

	private void SetNextValue()
	{
		currentValueId++;

		// Wraps the index back to 0 after the last entry.
		if(currentValueId == SpeedValues.Length)
		{
			currentValueId = 0;
		}

		SetGui(SpeedValues[currentValueId]);
	}

	private void SetSpeed (float value)
	{
		
	}

	private void SetGui (float value)
	{
		// Speeds below 1 are shown as a fraction: 0.25 gives 1 / 0.25 = 4, displayed as "1/4".
		if(value < 1)
		{
			string finalValue = (1 / value).ToString();
			text.text = "1/" + finalValue;
		}
		else
		{
			text.text = value.ToString();
		}
	}
}
