/*
 * Unit of type registration. UnityContainer discovers modules and calls RegisterTypes once per
 * module type.
 */
namespace Daltalia.DependencyInjection
{
  public abstract class Module
  {
    /// <summary>
    /// Instances come from Activator.CreateInstance, so subclasses need a public parameterless
    /// constructor.
    /// </summary>
    public abstract void RegisterTypes(Container container);
  }
}
