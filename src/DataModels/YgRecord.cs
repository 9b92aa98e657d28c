/*
 * Holds one dm_yg row as a serializable property bag with no logic; ygid, guid, tzcd, xyjc_xinqi
 * and yhid match EmployeeView by name and type.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_yg（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class YgRecord
    {
        public string ygid { get; set; }
        public string guid { get; set; }
        public string gqdwguid { get; set; }
        /// <summary>
        /// csrq reads DateTime.MinValue until set.
        /// </summary>
        public DateTime csrq { get; set; }
        public string ytjguid { get; set; }
        /// <summary>
        /// tzcd is an int, while xyjc_xinqi below is a byte limited to 0 to 255.
        /// </summary>
        public int tzcd { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
        public bool rltz { get; set; }
        public byte xyjc_xinqi { get; set; }
        public string yhid { get; set; }
    }
}
