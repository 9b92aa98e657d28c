/*
 * Small string helpers for splitting and for showing a double's raw bits.
 */
using System;

namespace JGeneral
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class JString
    {
        /// <summary>
        /// 按分隔串拆分，去掉空项
        /// </summary>
        public static string[] SplitString(string text, string separator)
        {
            // Null text gives an empty array; splitting a,,b on a comma yields a and b.
            return (text ?? string.Empty).Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 双精度数的8字节按十六进制(16位大写)表示
        /// </summary>
        public static string DoubleToHexString(double value)
        {
            // Shows the IEEE 754 bits rather than the decimal digits: 1.0 gives 3FF0000000000000.
            return BitConverter.DoubleToInt64Bits(value).ToString("X16");
        }
    }
}
