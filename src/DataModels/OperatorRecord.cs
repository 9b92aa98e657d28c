/*
 * Holds one dm_qxgl_czy row as a serializable property bag with no logic. After last_modified it
 * also carries xmmc, jsid, xm, xb, mz, lxdh, dzyx, qq and modifytype. Of these, xm, xb, mz, lxdh,
 * dzyx and qq share names and types with PersonnelRecord, and xmmc and jsid with Role.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_czy 操作员
    /// </summary>
    [Serializable]
    public class OperatorRecord
    {
        public string czyid { get; set; }
        public string ryid { get; set; }
        public string dwid { get; set; }
        public string bjdm { get; set; }
        public string dm { get; set; }
        public string jcd { get; set; }
        public string mm { get; set; }
        public string bz { get; set; }
        public bool sd { get; set; }
        public bool ty { get; set; }
        public byte zt { get; set; }
        public DateTime bbh { get; set; }
        public string czfs { get; set; }
        /// <summary>
        /// czysf, czyjb and shsf_jb are bytes holding 0 to 255; czyjb sits beside a czyjbmc string
        /// and shsf_jb beside shsf_mc, and nothing here keeps each pair in step.
        /// </summary>
        public byte czysf { get; set; }
        public string czyjbmc { get; set; }
        public byte czyjb { get; set; }
        /// <summary>
        /// cjrq, gxrq, scrq, bbh and last_modified are non-nullable DateTime values and read
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime cjrq { get; set; }
        public string sqczyid { get; set; }
        public string sqczy { get; set; }
        public DateTime gxrq { get; set; }
        public string gxczyid { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public string scczyxm { get; set; }
        public string sctx { get; set; }
        public bool sy_xz { get; set; }
        public string cjjqid { get; set; }
        public string jqid { get; set; }
        public bool shsf { get; set; }
        public byte shsf_jb { get; set; }
        public string shsf_mc { get; set; }
        public DateTime last_modified { get; set; }
        public bool tb_ysc { get; set; }
        public string xmmc { get; set; }
        public string jsid { get; set; }
        public string xm { get; set; }
        public string xb { get; set; }
        public string mz { get; set; }
        public string lxdh { get; set; }
        public string dzyx { get; set; }
        public string qq { get; set; }
        /// <summary>
        /// modifytype is a free string; this type checks no set of allowed values.
        /// </summary>
        public string modifytype { get; set; }
    }
}
