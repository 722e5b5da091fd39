/*
 * Tests for an unset value by type: a null or empty string, a zero decimal, or DateTime.MinValue
 * count as empty.
 */
using System;

namespace Ixlelin.Framework.Util
{
    public class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return string.IsNullOrEmpty(cValue);
        }

        public static bool IsNullOrEmpty(decimal cValue)
        {
            return cValue == 0;
        }

        public static bool IsNullOrEmpty(DateTime cValue)
        {
            return cValue == DateTime.MinValue;
        }
    }
}
