/*
 * Holds one bz_glmk row as a serializable property bag with no logic. Its int mkid matches the int
 * mkid on dm_qxgl_js_glmk and dm_xtsz, and yycx also appears on dm_xtsz.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// bz_glmk 功能模块
    /// </summary>
    [Serializable]
    public class bz_glmk
    {
        public int mkid { get; set; }
        public string dm { get; set; }
        public string yycx { get; set; }
        public string cxmc { get; set; }
        public bool syzt { get; set; }
        public string ver { get; set; }
        public DateTime bbh { get; set; }
        public DateTime last_modified { get; set; }
    }
}
