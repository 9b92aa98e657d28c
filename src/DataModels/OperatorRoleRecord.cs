/*
 * Holds one dm_qxgl_czyjs row as a serializable property bag with no logic. It pairs a czyid with
 * a jsid, and both match the same-named string fields on OperatorRecord and Role.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_qxgl_czyjs 操作员角色
    /// </summary>
    [Serializable]
    public class OperatorRoleRecord
    {
        public string czyid { get; set; }
        public string jsid { get; set; }
        public DateTime bbh { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public string scczyxm { get; set; }
        public string sctx { get; set; }
        public bool sy_xz { get; set; }
        public string cjjqid { get; set; }
        public string jqid { get; set; }
        public string dwid { get; set; }
        public DateTime last_modified { get; set; }
    }
}
