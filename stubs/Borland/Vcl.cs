/*
 * Small working replacement for the Delphi for .NET runtime pieces (Borland.Vcl) that the program
 * uses; the real runtime is outside code that no package registry serves.
 */
namespace Borland.Vcl
{
    /// <summary>
    /// Delphi's variant operators on plain objects.
    /// </summary>
    public class VariantHelper
    {
        public static bool op_Inequality(object left, object right)
        {
            return !object.Equals(left, right);
        }
    }
}

namespace Borland.Vcl.Units
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The Variants unit: the variant Null, which .NET holds as DBNull.
    /// </summary>
    public class Variants
    {
        public static object Null()
        {
            return DBNull.Value;
        }
    }

    /// <summary>
    /// The SysUtils unit's conversions.
    /// </summary>
    public class SysUtils
    {
        /// <summary>
        /// Parses a decimal integer; empty or non-numeric text throws FormatException.
        /// </summary>
        public static int StrToInt(string s)
        {
            return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
