/*
 * Base for main-menu entries: MainMenuItemsList clones Template, or its default when null, and
 * passes the clone to OnApply, which does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using Talrevan.Loading;

public class MainMenuElementBase : MonoBehaviour
{
	public GameObject template;

	public virtual GameObject Template
	{
		get { return template; }
	}

	public virtual void OnApply(GameObject target)
	{
	}
}
