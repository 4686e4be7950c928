/*
 * Declares FloatInputField under the key the wrapper injects with. It also registers
 * FloatInputFieldWrapper as the uGUIControlWrapper keyed by FloatInputField's full type name.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
    public class FloatInputFieldWrapperModule : Module 
    {
        public override void RegisterTypes(Container container)
        {
            container.DeclareType<FloatInputField>("for_wrapper");

            container.RegisterType<uGUIControlWrapper, FloatInputFieldWrapper>(typeof(FloatInputField).FullName);
        }
    }
}
