/*
 * Small working replacement for the Delphi for .NET runtime pieces (Borland.Delphi) that the
 * program uses; the real runtime is outside code that no package registry serves.
 */
namespace Borland.Delphi
{
    using System;

    /// <summary>
    /// Names the Delphi unit a compiled class belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TUnitNameAttribute : Attribute
    {
        public readonly string UnitName;

        public TUnitNameAttribute(string unitName)
        {
            UnitName = unitName;
        }
    }

    /// <summary>
    /// Base of a class's metaclass: it records which type the metaclass stands for.
    /// </summary>
    public class TClass
    {
        public RuntimeTypeHandle FInstanceTypeHandle;
    }
}
