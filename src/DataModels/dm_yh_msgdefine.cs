/*
 * Holds one result row of st_dm_gr_msgdefine as a serializable property bag with no logic. Its
 * fields form five groups by prefix: glwx, gldx, grwx, grdx and grlr. Each group has a _sjid, _dm
 * and _mc string and a bool, and the last group's bool is named grlr_all rather than grlr.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// 存储过程 st_dm_gr_msgdefine 的结果：员工所属用户的消息发送设置
    /// </summary>
    [Serializable]
    public class dm_yh_msgdefine
    {
        public string yhid { get; set; }
        public string ygxm { get; set; }
        public string glwx_sjid { get; set; }
        public string glwx_dm { get; set; }
        public string glwx_mc { get; set; }
        public bool glwx { get; set; }
        public string gldx_sjid { get; set; }
        public string gldx_dm { get; set; }
        public string gldx_mc { get; set; }
        public bool gldx { get; set; }
        public string grwx_sjid { get; set; }
        public string grwx_dm { get; set; }
        public string grwx_mc { get; set; }
        public bool grwx { get; set; }
        public string grdx_sjid { get; set; }
        public string grdx_dm { get; set; }
        public string grdx_mc { get; set; }
        public bool grdx { get; set; }
        public string grlr_sjid { get; set; }
        public string grlr_dm { get; set; }
        public string grlr_mc { get; set; }
        public bool grlr_all { get; set; }
    }
}
