/*
 * Serializable carrier for one company dictionary row; CompanyParentGuid has the same type as
 * CompanyGuid, so rows can point at a parent by that value, with CompanyValuePath kept as plain
 * text.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblDicCompany 单位
    /// </summary>
    [Serializable]
    public class tblDicCompany
    {
        public int ID { get; set; }
        public string CompanyGuid { get; set; }
        public string CompanyParentGuid { get; set; }
        public string CompanySn { get; set; }
        public string CompanyName { get; set; }
        public string CompanyValuePath { get; set; }
        public string CompanyMemo { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string ZoneGuid { get; set; }
    }
}
