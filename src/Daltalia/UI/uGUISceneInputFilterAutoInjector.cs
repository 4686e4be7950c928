/*
 * Connects the scene input filter to the input system as a named InputSystemPlugin. The module
 * registers the filter, this plugin, and the plugin under the name InjectuGUISceneInputFilter, and
 * depends on the modules that provide the InputSystem and the scene-element container the filter
 * injects.
 */
using Daltalia.DependencyInjection;
using Daltalia.Input;

namespace Daltalia.UI
{
	public class uGUISceneInputFilterAutoInjector: InputSystemPlugin
	{
		System.Func<uGUISceneInputFilter> sceneInputFilterFactory;

		uGUISceneInputFilter filterInstance;
		public uGUISceneInputFilter FilterInstance {get {return filterInstance;}}

		[InjectMethod]
		void Init(System.Func<uGUISceneInputFilter> sceneInputFilterFactory)
		{
			this.sceneInputFilterFactory = sceneInputFilterFactory;
		}

		#region InputSystemPlugin implementation

		/// <summary>
		/// Each call builds a new filter through the injected factory and keeps only the latest in
		/// FilterInstance; the inputSystem argument is unused because the filter injects its own.
		/// </summary>
		public void Attach(InputSystem inputSystem)
		{
			filterInstance = sceneInputFilterFactory();
		}

		#endregion
	}

	[ModuleDependency(typeof(InputSystemModule))]
	[ModuleDependency(typeof(GUISceneElementsContainerModule))]
	public class uGUISceneInputFilterModule: Module
	{
		#region implemented abstract members of Module
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<uGUISceneInputFilter>();
			container.RegisterType<uGUISceneInputFilterAutoInjector>();

			container.RegisterType<InputSystemPlugin, uGUISceneInputFilterAutoInjector>("InjectuGUISceneInputFilter");
		}
		#endregion
	}
}
