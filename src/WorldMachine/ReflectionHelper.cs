using System;
using System.Reflection;

namespace WorldMachine
{
  public static class ReflectionHelper
  {
    /// <summary>
    /// The field of that name, public or not, declared on the type or one of its bases; null when
    /// there is none.
    /// </summary>
    public static FieldInfo GetFieldInfoFullHierarchy(string name, Type type)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type current = type; current != null; current = current.BaseType)
      {
        FieldInfo field = current.GetField(name, flags);
        if (field != null)
          return field;
      }
      return null;
    }
  }
}
