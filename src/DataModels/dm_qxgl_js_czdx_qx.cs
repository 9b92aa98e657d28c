/*
 * Holds one dm_qxgl_js_czdx_qx row as a serializable property bag with no logic. It pairs a jsid
 * as on Role with a dxid as on OperationObjectModel. Its eighteen bool flags, xz through zx, carry
 * the same names as on OperationObjectModel and read false until set.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_js_czdx_qx 角色对操作对象的权限
    /// </summary>
    [Serializable]
    public class dm_qxgl_js_czdx_qx
    {
        public string jsid { get; set; }
        public string dxid { get; set; }
        public DateTime bbh { get; set; }
        public bool xz { get; set; }
        public bool xg { get; set; }
        public bool sc { get; set; }
        public bool cx { get; set; }
        public bool dc { get; set; }
        public bool dr { get; set; }
        public bool sh { get; set; }
        public bool bh { get; set; }
        public bool blsh { get; set; }
        public bool tj { get; set; }
        public bool fx { get; set; }
        public bool tb { get; set; }
        public bool qt1 { get; set; }
        public bool qt2 { get; set; }
        public bool qt3 { get; set; }
        public bool qt4 { get; set; }
        public bool qt5 { get; set; }
        public bool zx { get; set; }
        /// <summary>
        /// syzt and zt follow the flags; zt is a byte holding 0 to 255.
        /// </summary>
        public bool syzt { get; set; }
        public byte zt { get; set; }
        public DateTime last_modified { get; set; }
    }
}
