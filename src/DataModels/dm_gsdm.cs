/*
 * Holds one dm_gsdm row as a serializable property bag with no logic; the example program sets
 * only dwid, lid as "01", lid_f as "0" and zlxh as 1.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_gsdm 管理单位结构（单位层级）
    /// </summary>
    [Serializable]
    public class dm_gsdm
    {
        public string dwid { get; set; }
        public string lid { get; set; }
        public string lid_f { get; set; }
        /// <summary>
        /// zlxh is a byte, so it holds 0 to 255; the xl fields stay false or null unless set.
        /// </summary>
        public byte zlxh { get; set; }
        public bool xl { get; set; }
        public string xl_xz { get; set; }
        public string xl_szxqmc { get; set; }
        public string xl_szmc { get; set; }
        public string xl_mzxqmc { get; set; }
        public string xl_mzmc { get; set; }
    }
}
