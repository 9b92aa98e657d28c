/*
 * Holds one sj_msg_send row as a serializable property bag with no logic; dyb, dybid and the other
 * identifiers are plain strings with no checking here.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// sj_msg_send：消息(微信/短信)发送记录
    /// </summary>
    [Serializable]
    public class sj_msg_send
    {
        public string sjid { get; set; }
        public string dyb { get; set; }
        public string dybid { get; set; }
        public string yhid { get; set; }
        public string lb { get; set; }
        public string ryid { get; set; }
        public string ygid { get; set; }
        public string send_yhid { get; set; }
        public string gsdwid { get; set; }
        public string gsdwmc { get; set; }
        public string xm { get; set; }
        public string lxdh { get; set; }
        public string wx_openid { get; set; }
        public string xx_bt { get; set; }
        public string xx_zbt { get; set; }
        public string xx_lr { get; set; }
        public DateTime cjrq { get; set; }
        /// <summary>
        /// fssj is non-nullable, so it reads DateTime.MinValue until set.
        /// </summary>
        public DateTime fssj { get; set; }
        /// <summary>
        /// fscg and fssb are two separate bools, so nothing here stops both being true or both
        /// false.
        /// </summary>
        public bool fscg { get; set; }
        public bool fssb { get; set; }
        public string bz { get; set; }
        public byte zt { get; set; }
    }
}
