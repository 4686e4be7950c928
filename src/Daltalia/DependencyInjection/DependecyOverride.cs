/*
 * Context override that hands back one fixed instance, but only for a request with exactly the
 * given type and tag.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public class DependecyOverride : ContextOverride
  {
    private readonly Type type;
    private readonly string name;
    private readonly object instance;


    /// <summary>
    /// An empty tag is stored as null, so the override then answers only requests whose name is
    /// null.
    /// </summary>
    public DependecyOverride(Type type, string name, object instance)
    {
      this.type = type;
      this.instance = instance;
      if (!string.IsNullOrEmpty(name))
        this.name = name;
    }

    public DependecyOverride(Type type, object instance)
    {
      this.type = type;
      this.instance = instance;
    }

    public void Log(AdvancedLog log)
    {
      log.Node("DependecyOverride", "type", this.type, "tag", this.name, "instance", this.instance);
    }

    /// <summary>
    /// This override places no requirement on the container's registrations.
    /// </summary>
    public void CheckRegisterCondition(Container container)
    {
    }

    /// <summary>
    /// The type must match exactly: a request for a base type or interface of instance gets null.
    /// Null means this override does not answer the request.
    /// </summary>
    public object Resolve(BuildContext context, Type type, string name)
    {
      if (this.type == type && this.name == name)
        return this.instance;
      return null;
    }
  }
}
