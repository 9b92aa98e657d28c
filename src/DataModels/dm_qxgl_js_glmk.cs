/*
 * Holds one dm_qxgl_js_glmk row as a serializable property bag with no logic, pairing a string
 * jsid with an int mkid as on bz_glmk.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_js_glmk 角色对功能模块的授权
    /// </summary>
    [Serializable]
    public class dm_qxgl_js_glmk
    {
        public string jsid { get; set; }
        public int mkid { get; set; }
        public DateTime bbh { get; set; }
        public DateTime last_modified { get; set; }
    }
}
