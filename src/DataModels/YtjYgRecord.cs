/*
 * Holds one dm_ytjyg row as a serializable property bag with no logic, linking a ygid as on
 * YgRecord with an ytguid as on YtjRecord by matching names and types.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_ytjyg（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class YtjYgRecord
    {
        public string sjid { get; set; }
        public string ygid { get; set; }
        public string ytguid { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
