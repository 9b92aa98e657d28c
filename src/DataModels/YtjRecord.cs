/*
 * Holds one dm_ytj row as a serializable property bag with no logic. Its ytguid string is also
 * carried by YtjYgRecord, and its yhid string by many other records.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_ytj（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class YtjRecord
    {
        public string ytguid { get; set; }
        public string sbbh { get; set; }
        public string xhmc { get; set; }
        public DateTime jfsj { get; set; }
        /// <summary>
        /// zc with zcsj and qy with qysj are bool-and-date pairs; the dates read DateTime.MinValue
        /// when unset and nothing here ties them to their flag.
        /// </summary>
        public bool zc { get; set; }
        public DateTime zcsj { get; set; }
        public bool qy { get; set; }
        public DateTime qysj { get; set; }
        public DateTime xzsj { get; set; }
        public string ly { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
        public string yhid { get; set; }
    }
}
