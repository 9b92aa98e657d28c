/*
 * Holds one bz_qxgl_dxlb row as a serializable property bag with no logic. dxlbid reappears on
 * OperationObjectModel and RoleObjectCategory, and dxlbdm also appears on OperationObjectModel.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// bz_qxgl_dxlb 操作对象类别
    /// </summary>
    [Serializable]
    public class ObjectCategory
    {
        public string dxlbid { get; set; }
        public string dxlbdm { get; set; }
        public string dxlbmc { get; set; }
        public bool syzt { get; set; }
        public byte zt { get; set; }
        public DateTime bbh { get; set; }
        public DateTime last_modified { get; set; }
    }
}
