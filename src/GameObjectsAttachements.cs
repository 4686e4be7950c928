/*
 * Keeps named objects attached to a GameObject in a dictionary. A repeated name makes Add throw;
 * an unknown name returns null, and the generic getter's cast throws on a type mismatch.
 */
using UnityEngine;
using System.Collections.Generic;
using Daltalia;

public class GameObjectsAttachements : MonoBehaviour
{
	private Dictionary<string,object> attachements = new Dictionary<string, object>();

	public void AddAttachement( string name, object attachement )
	{
		attachements.Add(name, attachement);
	}

	public object GetAttachement( string name )
	{
		object res;
		return attachements.TryGetValue(name, out res) ? res : null;
	}

	public T GetAttachement<T>( string name )
		where T : class
	{
		return (T)GetAttachement(name);
	}

}
