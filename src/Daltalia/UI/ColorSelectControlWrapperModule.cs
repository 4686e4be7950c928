/*
 * Declares ColorSelectControl under the "for_wrapper" key that ColorSelectControlWrapper injects,
 * and maps that control's full type name to the wrapper.
 */
using Daltalia.DependencyInjection;
using Daltalia.UI;

namespace Daltalia.UI {
    public class ColorSelectControlWrapperModule : Module {
        public override void RegisterTypes(Container container) {
            container.DeclareType<ColorSelectControl>("for_wrapper");
            container.RegisterType<uGUIControlWrapper, ColorSelectControlWrapper>(typeof(ColorSelectControl).FullName);
        }
    }
}
