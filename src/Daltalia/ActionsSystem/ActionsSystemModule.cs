/*
 * Registers ReflectionCollectorImpl and ActionsManagerImpl as singletons behind their interfaces;
 * the manager receives the collector through its constructor and caches action objects built from
 * it.
 */
namespace Daltalia.ActionsSystem
{
	/// <summary>
	/// Модуль событийной системы.
	/// </summary>
	public class ActionsSystemModule : DependencyInjection.Module
	{
		#region implemented abstract members of Module
		public override void RegisterTypes(DependencyInjection.Container container)
		{
			container.RegisterType<ReflectionCollector, ReflectionCollectorImpl>(new DependencyInjection.LifetimeSingleton());

			container.RegisterType<ActionsManager, ActionsManagerImpl>(new DependencyInjection.LifetimeSingleton());
		}
		#endregion
	}
}
