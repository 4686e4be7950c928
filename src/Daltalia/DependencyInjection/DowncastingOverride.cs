/*
 * Context override that serves one existing object for its declared type or any narrower type the
 * object actually has, under a fixed tag. The constructor rejects a null object or one that is not
 * an instance of the declared type.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public class DowncastingOverride : ContextOverride
  {
    private readonly object obj;
    private readonly Type objectType;
    private readonly string tag;

    public DowncastingOverride(Type type, string tag, object obj)
    {
      if (obj == null)
        throw new NullReferenceException();

      if (!type.IsInstanceOfType(obj))
        throw new InvalidCastException(string.Format("Can't cast object {0} to type {1}", obj, type.FullName));

      this.obj = obj;
      this.objectType = type;

      // Empty tags are stored as null, so tag "" and tag null behave the same.
      if (!string.IsNullOrEmpty(tag))
        this.tag = tag;
    }


    public DowncastingOverride(Type type, object obj) : this(type, null, obj)
    {
    }

    public void CheckRegisterCondition(Container container)
    {
    }

    public void Log(AdvancedLog log)
    {
      // The logged type is the object's runtime type, not the declared type.
      log.Node("CastingOverride", "type", this.obj.GetType(), "tag", this.tag);
    }

    /// <summary>
    /// The requested type must equal objectType or derive from it, and obj must be an instance of
    /// it. Example: with objectType MonoBehaviour and obj a Foo, a request for Foo returns obj.
    /// Component fails the first test, and an unrelated MonoBehaviour subclass fails the second.
    /// </summary>
    public object Resolve(BuildContext context, Type type, string name)
    {
      if (name != this.tag)
        return null;
      return this.objectType.IsAssignableFrom(type) && type.IsInstanceOfType(this.obj)
               ? obj
               : null;
    }
  }
}
