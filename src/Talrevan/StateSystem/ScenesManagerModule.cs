using UnityEngine;
using Talrevan.StateSystem;

namespace Talrevan.StateSystem
{
    using Daltalia.DependencyInjection;

    public class ScenesManagerModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ScenesManager, ScenesManagerImpletementation>(new LifetimeSingleton());
        }
    }
}
