/*
 * Registers the binding serializer and the binding managers as named ActionsManagerExtension
 * types. The axis manager is added only where touch input is unsupported or the player runs in
 * WebGL, while the raw-touch and virtual-button managers are always added.
 */
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;

namespace Daltalia.Input.Actions
{
    [ModuleDependency(typeof (InputSystemModule))]
    [ModuleDependency(typeof (ActionsSystemModule))]
    public class InputSystemActionBingingModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<ActionsBindingsSerializer, ActionsBindingsSerializerImpl>();
            if (!UnityEngine.Input.touchSupported || Application.platform == RuntimePlatform.WebGLPlayer)
                container.RegisterType<ActionsManagerExtension, AxisBindManager>("Axis");
            container.RegisterType<ActionsManagerExtension, InputActionRawTouchBindManager>("Input Raw Touch");
            container.RegisterType<ActionsManagerExtension, VirtualButtonsBindManager>("Virtual Buttons");
        }
    }
}
