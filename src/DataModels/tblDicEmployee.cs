/*
 * Serializable carrier for one employee dictionary row: identifiers, company and department keys,
 * card and contact data, three fingerprint text slots and face flags.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblDicEmployee（DataBaseRenvora）
    /// </summary>
    [Serializable]
    public class tblDicEmployee
    {
        public int ID { get; set; }
        public string EmployeeGuid { get; set; }
        public string EmployeeSn { get; set; }
        public string EmployeeName { get; set; }
        public string CompanyGuid { get; set; }
        public string DepartmentGuid { get; set; }
        public string EmployeeICNo { get; set; }
        /// <summary>
        /// The three finger data slots are independent strings; nothing here requires them to be
        /// filled in order or at all.
        /// </summary>
        public string EmployeeFingerData0 { get; set; }
        public string EmployeeFingerData1 { get; set; }
        public string EmployeeFingerData2 { get; set; }
        public string EmployeeIDCard { get; set; }
        public string EmployeeSex { get; set; }
        public string EmployeeMobilePhone { get; set; }
        public string EmployeeMemo { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string EmployeeTesterMAC { get; set; }
        public string DownloadTesterMAC { get; set; }
        /// <summary>
        /// The bool flags default to false when not set.
        /// </summary>
        public bool EmployeeValid { get; set; }
        public bool face_photo_has { get; set; }
        public bool face_data_has { get; set; }
    }
}
