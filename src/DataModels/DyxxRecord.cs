/*
 * Holds one dm_dyxx row as a serializable property bag with no logic; its xxid through ty fields
 * match bz_dyxx by name and type, with yhid and dyr added.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_dyxx：用户的消息订阅设置
    /// </summary>
    [Serializable]
    public class DyxxRecord
    {
        public string yhid { get; set; }
        public string xxid { get; set; }
        public string xxlb { get; set; }
        public string xxdm { get; set; }
        public string xxjx { get; set; }
        public string xxmc { get; set; }
        public bool wx { get; set; }
        public bool dx { get; set; }
        public bool ty { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string dyr { get; set; }
        /// <summary>
        /// scrq, cjrq and last_modified are not nullable, so each reads DateTime.MinValue until
        /// assigned.
        /// </summary>
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
