/*
 * Serializable carrier for one row of the user view, grouped by prefix into dw_, dq_ and gl fields
 * plus a few ids.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// 视图 vw_user：用户(单位)及其地区、管理级别，User.cs 按列序号读取
    /// </summary>
    [Serializable]
    public class vw_user
    {
        /// <summary>
        /// Because readers of this view index columns by position, a new or reordered view column
        /// must be matched here in the same order; the bool and byte fields default to false and 0
        /// when not set.
        /// </summary>
        public string dw_dwid { get; set; }
        public string dw_dqid { get; set; }
        public string dw_dm { get; set; }
        public string dw_mc { get; set; }
        public string dw_lxdh { get; set; }
        public string dw_lxr { get; set; }
        public string dw_jcd { get; set; }
        public bool dw_sd { get; set; }
        public byte dw_zt { get; set; }
        public string dq_xzdqid { get; set; }
        public string dq_bm { get; set; }
        public string dq_dqmc { get; set; }
        public string dq_lb1 { get; set; }
        public string dq_lb2 { get; set; }
        public string dq_lb3 { get; set; }
        public bool dq_sd { get; set; }
        public byte dq_zt { get; set; }
        public string dq_fhdqmc { get; set; }
        public string dqid_xq { get; set; }
        public bool gl { get; set; }
        public byte gl_jb { get; set; }
        public string gl_jbmc { get; set; }
        public string xzdqid_xq { get; set; }
        public string lid { get; set; }
        public string lid_f { get; set; }
    }
}
