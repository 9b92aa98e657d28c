/*
 * Serializable carrier for one attendance sign-in row; every property is a plain auto-property, so
 * an unset DateTime stays DateTime.MinValue.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblAttendance：考勤签到记录
    /// </summary>
    [Serializable]
    public class tblAttendance
    {
        public int ID { get; set; }
        public string EmployeeGuid { get; set; }
        public DateTime SignDatetime { get; set; }
        public int SignTypeSn { get; set; }
        public string AttendanceMemo { get; set; }
        public DateTime InsertDateTime { get; set; }
        public string SignMAC { get; set; }
    }
}
