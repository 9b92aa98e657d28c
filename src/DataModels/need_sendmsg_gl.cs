/*
 * Holds one result row of st_gr_needsendmsg as a serializable property bag with no logic. Fields
 * prefixed yg and ygdw form one group, and those prefixed gly and glydw another. Each group has
 * its own id, lid and lid_f strings, alongside glxx_wx and glxx_dx bools and a yhid.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// 存储过程 st_gr_needsendmsg 的结果：员工检测异常时需接收管理消息的管理员
    /// </summary>
    [Serializable]
    public class need_sendmsg_gl
    {
        public string yg_id { get; set; }
        public string yg_sn { get; set; }
        public string yg_xm { get; set; }
        public string yg_guid { get; set; }
        public string ygdw_lid { get; set; }
        public string ygdw_lid_f { get; set; }
        /// <summary>
        /// ygdw_zt is a byte holding 0 to 255; the gly group has no matching status field.
        /// </summary>
        public byte ygdw_zt { get; set; }
        public string ygdwid { get; set; }
        public string ygdwmc { get; set; }
        public string gly_ryid { get; set; }
        public bool glxx_wx { get; set; }
        public bool glxx_dx { get; set; }
        public string gly_xm { get; set; }
        public string gly_lxdh { get; set; }
        public string gly_dm { get; set; }
        public string gly_dwid { get; set; }
        public string glydw_lid { get; set; }
        public string glydw_lid_f { get; set; }
        public string yhid { get; set; }
    }
}
