/*
 * Registers the screenshot services with the container. The encoder, watermark placer, position
 * labeling and audio notification are singletons, while the processor, saver and Screenshot are
 * registered without a lifetime argument. The module declares a dependency on the localization
 * module.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Screenshot
{
    [ModuleDependency(typeof(Localization.LocalizationModule))]
    public class ScreenshotModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<TextureEncoder, TextureEncoderImpl>(new LifetimeSingleton());
            container.RegisterType<WatermakrsPlacer, WatermakrsPlaserImpl>(new LifetimeSingleton());
            container.RegisterType<ScreenshotPositionLabeling, ScreenshotPositionLabelingImpl>(new LifetimeSingleton());
            container.RegisterType<AudioNotification, AudioNotificationImpl>(new LifetimeSingleton());
            container.RegisterType<ScreenshotProcessor, ScreenshotProcessorImpl>();
            container.RegisterType<ScreenshotSaver, ScreenshotSaverImpl>();
            container.RegisterType<Screenshot, ScreenshotImpl>();
        }
    }
}
