/*
 * A lifetime holds a built object: Value reads it, and SetValue stores one along with its build
 * context.
 */
namespace Daltalia.DependencyInjection
{
  public interface LifetimeManager
  {
    object Value { get; }

    void SetValue(BuildContext context, object obj);
  }
}
