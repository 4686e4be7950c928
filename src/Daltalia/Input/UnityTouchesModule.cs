/*
 * Module that registers UnityTouchesManagerImpl as a TouchesSubManager under the name
 * "UnityTouchesManager" and declares a dependency on InputSystemModule.
 */
using Daltalia.DependencyInjection;
using UnityTouchesManagerImpl = Daltalia.Input.Touches.UnityTouchesManagerImpl;

namespace Daltalia.Input
{
    [ModuleDependency(typeof(InputSystemModule))]
    public class UnityTouchesModule : Module
    {
        #region Overrides of Module

        public override void RegisterTypes(Container container)
        {
            container.RegisterType<Touches.TouchesSubManager, UnityTouchesManagerImpl>("UnityTouchesManager");
        }

        #endregion
    }
}
