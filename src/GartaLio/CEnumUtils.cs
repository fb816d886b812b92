using System;

namespace GartaLio
{
    public static class CEnumUtils
    {
        /// <summary>
        /// All values of the enum, in order.
        /// </summary>
        public static T[] GetValues<T>() where T : struct, Enum
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// False for null or a name the enum lacks.
        /// </summary>
        public static bool TryParse<T>(string aName, out T aValue) where T : struct, Enum
        {
            aValue = default(T);
            return aName != null && Enum.IsDefined(typeof(T), aName) && Enum.TryParse(aName, out aValue);
        }
    }
}
