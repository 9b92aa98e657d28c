/*
 * Holds one row of the vw_dm_yg view as a serializable property bag with no logic. Its ygid, guid,
 * tzcd, xyjc_xinqi and yhid fields match YgRecord by name and type, and it adds names such as dwmc
 * and bmmc.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// 视图 vw_dm_yg：员工信息
    /// </summary>
    [Serializable]
    public class EmployeeView
    {
        /// <summary>
        /// emid is the only int identifier here; emguid, ygid, guid, dwid and yhid are strings.
        /// </summary>
        public int emid { get; set; }
        public string emguid { get; set; }
        public string emsn { get; set; }
        public string xm { get; set; }
        public string icno { get; set; }
        public string sfzh { get; set; }
        public string xb { get; set; }
        public string lxdh_sj { get; set; }
        public string bz { get; set; }
        /// <summary>
        /// xy, rlzp and rlsj are plain bools, so an unset value cannot be told apart from false.
        /// </summary>
        public bool xy { get; set; }
        public bool rlzp { get; set; }
        public bool rlsj { get; set; }
        public string dwmc { get; set; }
        public string bmmc { get; set; }
        public string ytjmac { get; set; }
        public string ygid { get; set; }
        public string guid { get; set; }
        public int tzcd { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public DateTime last_modified { get; set; }
        public byte xyjc_xinqi { get; set; }
        public string yhid { get; set; }
        public string dwid { get; set; }
    }
}
