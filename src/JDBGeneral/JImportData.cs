/*
 * Makes text keys from the local clock plus a process-wide counter, with optional operator and
 * batch suffixes.
 */
using System;
using System.Threading;

namespace JDBGeneral
{
    /// <summary>
    /// 生成数据表主键编号
    /// </summary>
    public static class JImportData
    {
        private static int _counter;

        /// <summary>
        /// 新的唯一编号：时间(精确到毫秒)加本进程流水号，18位
        /// </summary>
        public static string GetTableid()
        {
            // The counter is shared by all threads and taken modulo 1000, so calls in the same
            // millisecond differ in the last three digits; the 1001st call reuses the first call's
            // 001.
            int n = Interlocked.Increment(ref _counter) % 1000;
            return DateTime.Now.ToString("yyMMddHHmmssfff") + n.ToString("D3");
        }

        /// <summary>
        /// 某操作员的新唯一编号：GetTableid() 后加操作员编号的末6位
        /// </summary>
        public static string GetTableid(string czyid)
        {
            string tail = czyid ?? string.Empty;
            // An operator id ABCDEFGH adds CDEFGH; ids of six characters or fewer are added whole,
            // and null adds nothing.
            return GetTableid() + (tail.Length > 6 ? tail.Substring(tail.Length - 6) : tail);
        }

        /// <summary>
        /// 以baseId为基础的一批编号中的第n个
        /// </summary>
        public static string bunchid(string baseId, int n)
        {
            // D3 pads to at least three digits: n 7 gives 007, n 1234 gives 1234.
            return baseId + n.ToString("D3");
        }
    }
}
