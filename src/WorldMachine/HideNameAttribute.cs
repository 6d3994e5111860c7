/*
 * Field marker attribute with no data, applied here to StringVariable's stored value.
 */
using System;

namespace WorldMachine
{
  [AttributeUsage(AttributeTargets.Field)]
  public class HideNameAttribute : Attribute
  {
  }
}
