/*
 * Class attribute holding a menu path such as "Basic/String". The path is fixed in the constructor
 * and exposed read-only.
 */
using System;

namespace WorldMachine
{
  [AttributeUsage(AttributeTargets.Class)]
  public class MenuLocationAttribute : Attribute
  {
    private readonly string location;

    public MenuLocationAttribute(string inLocation)
    {
      location = inLocation;
    }

    public string Location
    {
      get
      {
        return location;
      }
    }
  }
}
