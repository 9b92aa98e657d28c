/*
 * Carries one dm_gr_xxdy row as a serializable property bag with no logic, pairing a ryid with an
 * xxid beside two bools and two date stamps.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_gr_xxdy：个人(人员)的消息订阅设置
    /// </summary>
    [Serializable]
    public class DmGrXxdyRecord
    {
        public string ryid { get; set; }
        public string xxid { get; set; }
        public bool wx { get; set; }
        public bool dx { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
