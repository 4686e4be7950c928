/*
 * Attributes that mark what the container fills or calls. Inject goes on fields, properties and
 * parameters, optionally with a mapped name. InjectName goes on fields, the method attributes are
 * markers, and InjectConstructor marks a constructor.
 */
using System;

namespace Daltalia.DependencyInjection
{
  /// <summary>
  /// MappedName has a private setter, so it is fixed once the attribute is constructed; the
  /// parameterless form leaves it null.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
  public class Inject : Attribute
  {
    public Inject()
    {
    }

    public Inject(string mappedName)
    {
      this.MappedName = mappedName;
    }

    public string MappedName { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class InjectName : Attribute
  {
    public InjectName(string mappedName)
    {
      this.MappedName = mappedName;
    }

    public string MappedName { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class InjectMethod : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class AfterInject : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Method)]
  public class OverrideInject : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Constructor)]
  public class InjectConstructor : Attribute
  {
  }
}
