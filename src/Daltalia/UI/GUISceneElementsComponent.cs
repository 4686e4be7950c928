/*
 * Maintains the shared list of GameObjects whose raycast hits do not block scene input. Each
 * component adds its configured objects when enabled and removes them when disabled. The extension
 * methods rebuild the list and assign it back. The module registers one singleton container, so
 * every component and the input filter see the same list.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
	public class GUISceneElementsComponent: MonoBehaviourInject
	{
		[Inject]
		readonly GUISceneElementsContainer sceneElementsContainer;

		public GameObject[] sceneElements;

		void OnEnable()
		{
			if(sceneElements != null)
				sceneElementsContainer.AddSceneElements(sceneElements);
		}

		void OnDisable()
		{
			if(sceneElements != null)
				sceneElementsContainer.RemoveSceneElements(sceneElements);
		}
	}

	public static class GUISceneElementsContainerExtension
	{
		public static void AddSceneElements(this GUISceneElementsContainer sceneElements, System.Collections.Generic.IEnumerable<GameObject> objects)
		{
			// The copy is required: the setter clears the live list before AddRange, so assigning
			// the container's own list back would leave it empty.
			var current = new System.Collections.Generic.List<GameObject>(sceneElements.SceneElements);
			current.AddRange(objects);

			sceneElements.SceneElements = current;
		}

		public static void RemoveSceneElements(this GUISceneElementsContainer sceneElements, System.Collections.Generic.IEnumerable<GameObject> objects)
		{
			var current = new System.Collections.Generic.List<GameObject>(sceneElements.SceneElements);

			// List.Remove drops only the first match, so an object listed by two components stays
			// registered until both are disabled.
			foreach(var obj in objects)
				current.Remove(obj);

			sceneElements.SceneElements = current;
		}
	}

	public class GUISceneElementsContainerImplementation: GUISceneElementsContainer
	{
		readonly System.Collections.Generic.List<GameObject> sceneElements = new System.Collections.Generic.List<GameObject>();

		#region GUISceneElementsContainer implementation

		public System.Collections.Generic.IEnumerable<GameObject> SceneElements
		{
			get { return sceneElements; }
			set{ sceneElements.Clear(); sceneElements.AddRange(value); }
		}

		#endregion
	}

	public class GUISceneElementsContainerModule: Module
	{
		#region implemented abstract members of Module

		public override void RegisterTypes(Container container)
		{
			container.RegisterType<GUISceneElementsContainer, GUISceneElementsContainerImplementation>(new LifetimeSingleton());
		}

		#endregion
	}
}
