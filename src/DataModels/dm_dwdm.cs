/*
 * Holds one dm_dwdm row as a serializable property bag with no logic. The example program fills
 * only dwid, dm, mc, yhid, cjrq and last_modified. It passes the record to Dmdwdm.SubmitDwxx
 * together with a tblDicCompany and a dm_gsdm that share its dwid, then reads it back with
 * Dmdwdm.GetModel. Every other field keeps its default: null strings, false bools, zero bytes and
 * DateTime.MinValue dates.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_dwdm 单位信息
    /// </summary>
    [Serializable]
    public class dm_dwdm
    {
        public string dwid { get; set; }
        /// <summary>
        /// dqid, dqid_xq, xzdqid and xzdqid_xq are separate strings with no link enforced between
        /// them.
        /// </summary>
        public string dqid { get; set; }
        public bool gl { get; set; }
        /// <summary>
        /// gl_jb and xzjb are bytes paired by name with the gl_jbmc and xzjbmc strings; nothing
        /// here keeps a byte and its string in step.
        /// </summary>
        public byte gl_jb { get; set; }
        public string gl_jbmc { get; set; }
        public string dqid_xq { get; set; }
        public string dm { get; set; }
        public string mc { get; set; }
        public string pybm { get; set; }
        public string dwlb { get; set; }
        public byte xzjb { get; set; }
        public string xzjbmc { get; set; }
        public string yylb { get; set; }
        public string yyjb { get; set; }
        public string syz { get; set; }
        public bool sd { get; set; }
        public bool ty { get; set; }
        public byte zt { get; set; }
        public string jcd { get; set; }
        public string yh { get; set; }
        public bool dwyh { get; set; }
        public bool khd { get; set; }
        public bool zlkhd { get; set; }
        public string yzbm { get; set; }
        public string lxdh { get; set; }
        public string lxr { get; set; }
        public string frdb { get; set; }
        public string frdb_lxdh { get; set; }
        public string dz { get; set; }
        public string dzyx { get; set; }
        public string wz { get; set; }
        public string lxqq { get; set; }
        public string bz { get; set; }
        /// <summary>
        /// cjczyid with cjrq, gxczyid with gxrq and scczyid with scrq pair an id string with a
        /// date; the dates read DateTime.MinValue until set.
        /// </summary>
        public string cjczyid { get; set; }
        public DateTime cjrq { get; set; }
        public string gxczyid { get; set; }
        public DateTime gxrq { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public DateTime bbh { get; set; }
        public string qypt_id { get; set; }
        public string qypt_lx { get; set; }
        public DateTime last_modified { get; set; }
        public string xzdqid { get; set; }
        public string xzdqid_xq { get; set; }
        public string yhid { get; set; }
    }
}
