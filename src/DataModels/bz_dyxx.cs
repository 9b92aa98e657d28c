/*
 * Holds one bz_dyxx row as a serializable property bag with no logic; its xxid through ty fields
 * reappear with the same types on DyxxRecord, and xxid also on DmGrXxdyRecord.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// bz_dyxx：可订阅消息的标准定义
    /// </summary>
    [Serializable]
    public class bz_dyxx
    {
        public string xxid { get; set; }
        public string xxlb { get; set; }
        public string xxdm { get; set; }
        public string xxjx { get; set; }
        public string xxmc { get; set; }
        public bool wx { get; set; }
        public bool dx { get; set; }
        public bool ty { get; set; }
        /// <summary>
        /// zt is a byte and reads 0 until set; the DateTime fields read DateTime.MinValue.
        /// </summary>
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string zjr { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
