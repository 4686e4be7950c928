/*
 * Pushes the inspector-set type filter to the injected InfoMarkersManager at Start. A null array
 * leaves the manager's filter untouched.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.InfoMarkers;

public class InfoMarkersSetFilterMonoBehavior : MonoBehaviourInject
{
	public string[] typeFilter;

	[Inject]
	private readonly InfoMarkersManager infoMarkersManager;

	#region privates
	void Start ()
	{
		if (typeFilter != null)
		{
			infoMarkersManager.TypeFilter = typeFilter;
		}
	}
	#endregion
}
