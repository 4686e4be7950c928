/*
 * Describes a camera by its name, on/off state and pose, with teleporting and component lookup.
 * The extension wraps the lookup in a typed generic form.
 */
using System;
using UnityEngine;

namespace Daltalia.Cameras
{
	public interface DaltaliaCamera
	{
		string Name { get; }
		bool Active { get; set; }
		Vector3 Position { get; }
		Quaternion Rotation { get; }

		void Teleport(Vector3 position, Quaternion rotation);

		object FindComponent(Type type);
	}

	public static class DaltaliaCameraExtensions
	{
		public static T FindComponent<T>(this DaltaliaCamera camera)
		{
			// A non-null result that is not a T makes this cast throw InvalidCastException.
			return (T)camera.FindComponent(typeof(T));
		}
	}
}
