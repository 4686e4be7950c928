/*
 * Context override that redirects requests for one registered type and tag to another registered
 * type and tag. The replacement is resolved through the same build context, so it gets the usual
 * construction and overrides. CheckRegisterCondition verifies that both sides are registered, and
 * Resolve answers only an exact type and tag match.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public class OverrideTypeDependency : ContextOverride
  {
    /// <summary>
    /// The requested dependency being replaced.
    /// </summary>
    private readonly TypeDependency typeDependency;
    /// <summary>
    /// The dependency resolved in its place.
    /// </summary>
    private readonly TypeDependency overrideTypeDependency;

    public OverrideTypeDependency(TypeDependency typeDependency, TypeDependency overrideTypeDependency)
    {
      this.typeDependency = typeDependency;
      this.overrideTypeDependency = overrideTypeDependency;
    }

    public void Log(AdvancedLog log)
    {
      log.Node("OverrideTypeDependency",
        "type", this.typeDependency.Type,
        "tag", this.typeDependency.Name,
        "overridedType", this.overrideTypeDependency.Type,
        "overridedTag", this.overrideTypeDependency.Name);
    }

    /// <summary>
    /// Throws TypeNotRegistredException for the first side that the container does not know. Either
    /// side can fail, and the message names it with Utility.FormatTypeName.
    /// </summary>
    public void CheckRegisterCondition(Container container)
    {
      if (!container.IsRegistered(this.typeDependency.Type, this.typeDependency.Name))
        throw new TypeNotRegistredException(
          string.Format("Invalid OverrideTypeDependency, type {0} not found",
            Utility.FormatTypeName(this.typeDependency)));

      if (!container.IsRegistered(this.overrideTypeDependency.Type, this.overrideTypeDependency.Name))
        throw new TypeNotRegistredException(
          string.Format("Invalid OverrideTypeDependency, type {0} not found",
            Utility.FormatTypeName(this.overrideTypeDependency)));
    }

    /// <summary>
    /// Example: with typeDependency (IFoo, null) and override (FooDebug, null), a request for IFoo
    /// with no tag resolves FooDebug through the context. A request for IFoo with tag "a" gets
    /// null, meaning not handled.
    /// </summary>
    public object Resolve(BuildContext context, Type type, string name)
    {
      if (this.typeDependency.Type != type || this.typeDependency.Name != name)
        return null;
      return context.Resolve(this.overrideTypeDependency.Type, this.overrideTypeDependency.Name);
    }
  }
}
