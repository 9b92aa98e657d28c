/*
 * Holds one bz_qxgl_czlx row as a serializable property bag with no logic; sx is a string, so any
 * ordering by it compares text, putting "10" before "9".
 */
using System;
namespace DataModels
{
    /// <summary>
    /// bz_qxgl_czlx 操作类型
    /// </summary>
    [Serializable]
    public class OperationTypeModel
    {
        public string lxid { get; set; }
        public string sx { get; set; }
        public string lxdm { get; set; }
        public string lxmc { get; set; }
        public bool yyzt { get; set; }
        public DateTime last_modified { get; set; }
    }
}
