/*
 * Holds one dm_sbzc_b row as a serializable property bag with no logic. Its companyguid, vehid and
 * yhid strings match fields on dm_vehicle. It also has three bool-plus-date pairs, reged with
 * rdate, used with udate and unactive with uatime.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_sbzc_b（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class SbzcRecord
    {
        public string zcid { get; set; }
        public string sbid { get; set; }
        public string kind { get; set; }
        public string code { get; set; }
        public string mcode { get; set; }
        public string name { get; set; }
        public string companyguid { get; set; }
        public string vehid { get; set; }
        public string serial { get; set; }
        public string dserial { get; set; }
        /// <summary>
        /// mdate, rdate, udate and uatime are non-nullable, so each reads DateTime.MinValue when
        /// unset and nothing ties a date to its flag.
        /// </summary>
        public DateTime mdate { get; set; }
        public bool reged { get; set; }
        public DateTime rdate { get; set; }
        public bool used { get; set; }
        public DateTime udate { get; set; }
        public string yhid { get; set; }
        public bool unactive { get; set; }
        public string uareason { get; set; }
        public DateTime uatime { get; set; }
        public string uaperston { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime last_modified { get; set; }
        public byte zt { get; set; }
    }
}
