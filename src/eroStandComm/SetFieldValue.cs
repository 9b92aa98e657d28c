/*
 * Turns a typed value into SQL literal text for concatenation into statements, one overload per
 * type.
 */
using System;
using System.Globalization;

namespace eroStandComm
{
    /// <summary>
    /// 把字段值转成拼入SQL语句的完整常量文本
    /// </summary>
    public static class SetFieldValue
    {
        public static string GetStringFieldValue(string value)
        {
            // Quotes are doubled so the literal stays closed: O'Brien becomes 'O''Brien'; null
            // becomes the bare keyword null.
            return value == null ? "null" : "'" + value.Replace("'", "''") + "'";
        }

        public static string GetStringFieldValue(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetStringFieldValue(short value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetStringFieldValue(byte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetStringFieldValue(bool value)
        {
            return value ? "1" : "0";
        }

        public static string GetStringFieldValue(DateTime value)
        {
            // DateTime.MinValue counts as not set and becomes null; other values are quoted with
            // milliseconds.
            return value == DateTime.MinValue ? "null" : "'" + value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        }

        public static string GetStringFieldValue(DateTime? value)
        {
            return value.HasValue ? GetStringFieldValue(value.Value) : "null";
        }

        public static string GetStringFieldValue(decimal value)
        {
            // Invariant culture always uses a dot, so 1.5m is written 1.5 even where the locale
            // uses a comma.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetStringFieldValue(double value)
        {
            // The R format keeps enough digits for the value to read back exactly.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
