/*
 * Pairs a type with an optional name to form a registration key. The nested comparer gives equal
 * fields equal keys, while the class itself keeps reference equality.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
  public class TypeDependency
  {
    public readonly Type Type;
    public readonly string Name;

    public TypeDependency(Type type, string name)
    {
      this.Type = type;
      this.Name = name;
    }

    public class EqualityComparer : IEqualityComparer<TypeDependency>
    {
      public bool Equals(TypeDependency x, TypeDependency y)
      {
        return x.Type == y.Type && x.Name == y.Name;
      }

      public int GetHashCode(TypeDependency obj)
      {
        // A null name hashes as 0, so a key without a name hashes to its type's hash alone, and
        // equal pairs always get equal hashes.
        return obj.Type.GetHashCode() ^ (obj.Name == null ? 0 : obj.Name.GetHashCode());
      }
    }
  }
}
