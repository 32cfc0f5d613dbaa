using System;

namespace ZenraNix.Diagnostics
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    internal static class Checking
    {
        public static T NotNull<T>(string name, T value) where T : class
        {
            if (value == null) throw new ArgumentNullException(name);
            return value;
        }

        public static void NotInvalid<T>(string name, T value) where T : struct, Enum
        {
            if (!Enum.IsDefined(typeof(T), value)) throw new ArgumentOutOfRangeException(name, value, "Undefined " + typeof(T).Name + " value.");
        }

        public static void PositiveNotZero(string name, int value)
        {
            if (value <= 0) throw new ArgumentOutOfRangeException(name, value, "Value must be positive.");
        }
    }
}
