/*
 * Holds the caption and image slots on a template that MainMenuOpenURL.OnApply writes into.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuOpenURLTemplate : MonoBehaviour
{
	public Text textName;
	public Image image;
}
