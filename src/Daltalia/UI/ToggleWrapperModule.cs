/*
 * Registers ToggleWrapper as the uGUIControlWrapper for Toggle, keyed by Toggle's full type name,
 * and declares Toggle under the key the wrapper's injected field uses.
 */
using Daltalia;
using Daltalia.DependencyInjection;
using UnityEngine.UI;

namespace Daltalia.UI
{
  public class ToggleWrapperModule : Module
  {
    public override void RegisterTypes(Container container)
    {
      container.DeclareType<Toggle>("for_wrapper");
      container.RegisterType<uGUIControlWrapper, ToggleWrapper>(typeof(Toggle).FullName);
    }
  }
}
