/*
 * Holds one dm_dw_rydm row as a serializable property bag with no logic. Three stamp groups share
 * the cj, gx and sc prefixes: cjrq, cjczyid and cjczyxm; gxrq, gxczyid and gxczyxm; and scrq,
 * scczyid and scczyxm. A trailing block of extra string identifiers ends with yhid.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_dw_rydm 人员
    /// </summary>
    [Serializable]
    public class PersonnelRecord
    {
        /// <summary>
        /// ryid matches, by name and string type, the ryid on DmGrXxdyRecord, TzRecord,
        /// OperatorRecord and sj_msg_send.
        /// </summary>
        public string ryid { get; set; }
        public DateTime bbh { get; set; }
        public string dwid { get; set; }
        public byte zt { get; set; }
        public string dm { get; set; }
        public string xm { get; set; }
        public string pybm { get; set; }
        public string xb { get; set; }
        /// <summary>
        /// csrq is a non-nullable DateTime, so an unknown value reads DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime csrq { get; set; }
        public string gj { get; set; }
        public string mz { get; set; }
        public string whcd { get; set; }
        public string lb { get; set; }
        public string zc { get; set; }
        public string zw { get; set; }
        public string lxdh { get; set; }
        public string qq { get; set; }
        public string dzyx { get; set; }
        public string jtzz { get; set; }
        public string jcd { get; set; }
        public string bz { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyid { get; set; }
        public string cjczyxm { get; set; }
        public DateTime gxrq { get; set; }
        public string gxczyid { get; set; }
        public string gxczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public string scczyxm { get; set; }
        public string sctx { get; set; }
        /// <summary>
        /// sy_xz and tb_ysc are bools that read false when not set.
        /// </summary>
        public bool sy_xz { get; set; }
        public string cjjqid { get; set; }
        public string jqid { get; set; }
        public string ks { get; set; }
        public string zjlx { get; set; }
        public string zjhm { get; set; }
        public string qypt_id { get; set; }
        public string qypt_lx { get; set; }
        public DateTime last_modified { get; set; }
        public bool tb_ysc { get; set; }
        /// <summary>
        /// sfz_hm is a separate string beside zjlx and zjhm; nothing here keeps them consistent.
        /// </summary>
        public string sfz_hm { get; set; }
        public string yhid { get; set; }
    }
}
