/*
 * Formatting helpers for dependency names in error and log messages.
 */
using System;
using System.Reflection;

namespace Daltalia.DependencyInjection
{
  public static class Utility
  {
    /// <summary>
    /// A delegate type is shown as its Invoke return type. Example: Func&lt;Foo&gt; with tag "a"
    /// gives "Foo's full name (a)", and an empty tag gives the full name alone.
    /// </summary>
    public static string FormatTypeName(Type type, string tag)
    {
      if (typeof(MulticastDelegate).IsAssignableFrom(type))
      {
        var methodInfo = type.GetMethod("Invoke");
        if (methodInfo != null)
          type = methodInfo.ReturnType;
      }

      return string.IsNullOrEmpty(tag) ? type.FullName : string.Format("{0} ({1})", type.FullName, tag);
    }

    public static string FormatTypeName(TypeDependency typeDependency)
    {
      return Utility.FormatTypeName(typeDependency.Type, typeDependency.Name);
    }
  }
}
