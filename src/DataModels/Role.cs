/*
 * Holds one dm_qxgl_js row as a serializable property bag with no logic. Its jsid string is the
 * name shared with OperatorRoleRecord, RoleObjectCategory, dm_qxgl_js_glmk and dm_qxgl_js_czdx_qx.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_js 角色
    /// </summary>
    [Serializable]
    public class Role
    {
        public string jsid { get; set; }
        public string xmmc { get; set; }
        /// <summary>
        /// jb is a byte paired by name with the jbmc string; nothing here keeps the two consistent.
        /// </summary>
        public byte jb { get; set; }
        public string jbmc { get; set; }
        public string jsdm { get; set; }
        public string jsmc { get; set; }
        public string sm { get; set; }
        public string czyid { get; set; }
        public string czyxm { get; set; }
        /// <summary>
        /// cjrq, gxrq, bbh and last_modified read DateTime.MinValue until set.
        /// </summary>
        public DateTime cjrq { get; set; }
        public DateTime gxrq { get; set; }
        public bool sd { get; set; }
        public byte zt { get; set; }
        public bool ty { get; set; }
        public string lb { get; set; }
        public DateTime bbh { get; set; }
        public bool gd { get; set; }
        public DateTime last_modified { get; set; }
    }
}
