/*
 * Registers TouchBlockMouseFilterImplementation as the TouchBlockMouseFilter, and declares a
 * dependency on InputSystemModule.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Input
{
    [ModuleDependency(typeof(InputSystemModule))]
    public class TouchBlockMouseModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<TouchBlockMouseFilter, TouchBlockMouseFilterImplementation>();
        }
    }
}
