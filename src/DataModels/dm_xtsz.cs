/*
 * Holds one dm_xtsz row as a serializable property bag with no logic; mkid is an int as on
 * bz_glmk, while lx, dqz, mrz and qzfw are plain strings with no checking here.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_xtsz：用户系统参数设置
    /// </summary>
    [Serializable]
    public class dm_xtsz
    {
        public string yhid { get; set; }
        public string sjid { get; set; }
        public int mkid { get; set; }
        public string yycx { get; set; }
        public string dm { get; set; }
        public string mc { get; set; }
        public bool ty { get; set; }
        public bool xs { get; set; }
        public bool gd { get; set; }
        public bool khd { get; set; }
        public string lx { get; set; }
        public string dqz { get; set; }
        public string mrz { get; set; }
        public string qzfw { get; set; }
        public string bz { get; set; }
        /// <summary>
        /// tyrq reads DateTime.MinValue until set, and tyczyid and tyczyxm stay null.
        /// </summary>
        public DateTime tyrq { get; set; }
        public string tyczyid { get; set; }
        public string tyczyxm { get; set; }
        public DateTime last_modified { get; set; }
        public byte zt { get; set; }
    }
}
