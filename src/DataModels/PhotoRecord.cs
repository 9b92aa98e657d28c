/*
 * Holds one sj_po row as a serializable property bag with no logic; po is a string, so whatever it
 * holds must already be in text form.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// sj_po（DataBasePhoto）
    /// </summary>
    [Serializable]
    public class PhotoRecord
    {
        public string bm { get; set; }
        public string zj { get; set; }
        public string zdm { get; set; }
        public string po { get; set; }
        public byte zt { get; set; }
        public string dwguid { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public string sccyxm { get; set; }
        public DateTime last_modified { get; set; }
        /// <summary>
        /// ytjmac also appears, with the same string type, on EmployeeView.
        /// </summary>
        public string ytjmac { get; set; }
        public string zpid { get; set; }
    }
}
