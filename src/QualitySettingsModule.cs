/*
 * Registers QualitySettingsManager as one shared instance and depends on the user settings module.
 */
using Daltalia.DependencyInjection;

[ModuleDependency(typeof(Daltalia.UserSettings.UserSettingsModule))]
public class QualitySettingsModule : Module
{
	public override void RegisterTypes(Container container)
	{
		container.RegisterType<QualitySettingsManager>(new LifetimeSingleton());
	}
}
