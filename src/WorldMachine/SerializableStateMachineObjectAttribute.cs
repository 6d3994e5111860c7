/*
 * Class marker attribute with no data, applied here to StringVariable.
 */
using System;

namespace WorldMachine
{
  [AttributeUsage(AttributeTargets.Class)]
  public class SerializableStateMachineObjectAttribute : Attribute
  {
  }
}
