/*
 * Holds one dm_qxgl_js_czdx_lb row as a serializable property bag with no logic. It pairs a jsid
 * as on Role with a dxlbid as on ObjectCategory, matching by name and string type.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_js_czdx_lb 角色的操作对象类别
    /// </summary>
    [Serializable]
    public class RoleObjectCategory
    {
        public string jsid { get; set; }
        public string dxlbid { get; set; }
        public bool syzt { get; set; }
        public byte zt { get; set; }
        public DateTime bbh { get; set; }
        public DateTime last_modified { get; set; }
    }
}
