using System;
using UnityEngine;

namespace Daltalia.Cameras
{
	public interface CameraInput
	{
		void AddAxisHandler(string name, Action<float> handler);
		void RemoveAxisHandler(string name);
		void RemoveAllAxisHandlers();
		void AddButtonUpDownHandler(KeyCode key, Action upHandler, Action downHandler);
		void RemoveButtonUpDownHandler(KeyCode key);
		void RemoveAllButtonUpDownHandlers();
		void Activate();
		void Deactivate();
	}
}
