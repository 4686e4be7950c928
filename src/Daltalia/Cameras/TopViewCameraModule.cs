/*
 * Dependency-injection module that registers the top-view camera's tagged Camera slot, its input,
 * its mechanic and its settings type. It requires UnityCameraModule to be registered first.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
    [ModuleDependency(typeof(UnityCameraModule))]
    public class TopViewCameraModule : Module
    {
        public const string TopViewCameraObjectTag = "TopViewCameraObject";

        public override void RegisterTypes(Container container)
        {
            // The tag matches the one the mechanic's camera field injects.
            container.DeclareType<Camera>(TopViewCameraObjectTag);
            container.RegisterType<TopViewCameraInput, TopViewCameraInputImpl>();
            container.RegisterType<TopViewCameraMechanicImpl.Settings>();
            container.RegisterType<TopViewCameraMechanic, TopViewCameraMechanicImpl>();
        }
    }
}
