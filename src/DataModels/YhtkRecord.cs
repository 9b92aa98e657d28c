/*
 * Holds one dm_yhtk row as a serializable property bag with no logic, pairing a yhid with a tkid
 * and an ly string.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_yhtk（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class YhtkRecord
    {
        public string sjid { get; set; }
        public string yhid { get; set; }
        public string tkid { get; set; }
        public string ly { get; set; }
        public byte zt { get; set; }
        /// <summary>
        /// cjrq and scrq read DateTime.MinValue until set, and unlike most records here there is no
        /// last_modified.
        /// </summary>
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
    }
}
