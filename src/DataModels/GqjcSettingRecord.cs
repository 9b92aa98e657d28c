/*
 * Holds one dm_xtsz_gqjc row as a serializable property bag with no logic, tied to a yhid and
 * carrying dm, mc, an idx byte, a frm string and several bool switches.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_xtsz_gqjc：用户的岗前检测功能设置
    /// </summary>
    [Serializable]
    public class GqjcSettingRecord
    {
        public string sjid { get; set; }
        public string yhid { get; set; }
        public string dm { get; set; }
        public string mc { get; set; }
        public byte idx { get; set; }
        public string frm { get; set; }
        public bool qy { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        /// <summary>
        /// tyrq is not nullable and reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime tyrq { get; set; }
        public DateTime last_modified { get; set; }
        public bool except_stop { get; set; }
        /// <summary>
        /// trytimes is a byte, so it holds 0 to 255 and reads 0 when unset.
        /// </summary>
        public byte trytimes { get; set; }
        public bool gd { get; set; }
    }
}
