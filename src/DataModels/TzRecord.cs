/*
 * Holds one dm_tz row as a serializable property bag with no logic, tying a tzid to a ryid with an
 * xh byte and a dtz string.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_tz（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class TzRecord
    {
        public string tzid { get; set; }
        public string ryid { get; set; }
        /// <summary>
        /// xh is a byte, so it holds 0 to 255 and reads 0 when unset.
        /// </summary>
        public byte xh { get; set; }
        public string dtz { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
    }
}
