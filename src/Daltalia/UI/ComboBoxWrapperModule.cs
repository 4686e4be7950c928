/*
 * Declares ComboBox under "for_wrapper" and registers ComboBoxWrapper for both the ComboBox and
 * the DynamicContainer type names. DynamicContainer derives from ComboBox, so one wrapper serves
 * both.
 */
using Daltalia.DependencyInjection;
using Daltalia.UI;

namespace Daltalia.UI {
    public class ComboBoxWrapperModule : Module {
        public override void RegisterTypes(Container container) {
            container.DeclareType<ComboBox>("for_wrapper");
            container.RegisterType<uGUIControlWrapper, ComboBoxWrapper>(typeof (ComboBox).FullName);
            container.RegisterType<uGUIControlWrapper, ComboBoxWrapper>(typeof (DynamicContainer).FullName);
        }
    }
}
